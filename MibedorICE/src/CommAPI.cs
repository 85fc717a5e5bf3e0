/*
 * Runs every device read, write, device probe and periodic poll through one open link and two
 * background threads. Callers pick a port with ScanConnections and PortOpen, then queue work
 * through Read, Write, Execute, ReadSamples or TestForDevice. Each request becomes an ioJob in the
 * shared pendingItems queue. The queue thread takes jobs one at a time, splits each task into
 * packets sized to the device link, and sends the result to the main form's thread through
 * Form.Invoke. The timer thread ticks every 50 ms: it counts down delayed jobs, asks for sample
 * reads and re-queues registered shared-data polls. Initialize must run first because both threads
 * and the progress calls use mainForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using Mibedor.ICE.Communications;
using Mibedor.ICE.Communications.Layers;
using Mibedor.ICE.Communications.Network;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Types;
using Mibedor.ICE.Services;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE
{
    /// <summary>
    /// All state is static, so there is one open link, one job queue and one pair of worker threads
    /// for the whole process.
    /// </summary>
    sealed class CommAPI
    {
        /// <summary>
        /// PortError is returned by PortOpen: InvalidPort for a missing description or name,
        /// InvalidParameter for empty options, PortError when the layer fails to open.
        /// </summary>
        public enum PortError { None = 0, InvalidPort, InvalidParameter, PortError }
		/// <summary>
		/// ResponseCode is what callbacks receive. Success is reported only when every packet of
		/// every task in a job went through; the first other code stops the job.
		/// </summary>
		public enum ResponseCode { Unknown = 0, Success, NoResponse, ErrorFunction, InvalidObject, InvalidPort }
        /// <summary>
        /// ClassDiscovery is declared, but only SampleRead, Read and Write are assigned by the code
        /// here.
        /// </summary>
        public enum IOTaskType { ClassDiscovery = 0, SampleRead, Read, Write }

        /// <summary>
        /// Gets one StreamInfo per task of an Execute job, in task order, with each stream rewound
        /// to its start.
        /// </summary>
        public delegate void OnCompleteJob(ResponseCode code, StreamInfo[] list, object asyncObj);
        /// <summary>
        /// Used by Read and Write; it gets the single task's stream, rewound to its start.
        /// </summary>
        public delegate void OnReceiveData(ResponseCode code, MemoryStream stream, object asyncObj);
        /// <summary>
        /// Called for a shared-data poll only when the poll succeeded, after the section has parsed
        /// the new bytes.
        /// </summary>
        public delegate void OnReceiveSharedData(IDeviceSection rec);
        /// <summary>
        /// Gets the sample read's result together with the key the sample read was queued with.
        /// </summary>
        public delegate void OnSamplesReceived(ResponseCode code, MemoryStream stream, UInt32 key, object asyncObj);
        /// <summary>
        /// Called about every 100 ms from the timer thread, not the UI thread, while no sample read
        /// is pending.
        /// </summary>
        public delegate void OnSampleQuery(object asyncObj);
        /// <summary>
        /// Gets the detected link, or null when the probe found no known device.
        /// </summary>
        public delegate void OnDeviceFound(IDeviceLink iLink);

        public delegate void InvalidPortException();
        /// <summary>
        /// Raised at most once after startup or after each PortClose: on the first queued job that
        /// arrives while no port is open.
        /// </summary>
        public static InvalidPortException OnInvalidPortException;

        /// <summary>
        /// StreamInfo is filled from a finished job's tasks in ExecuteCallback and handed to
        /// OnCompleteJob.
        /// </summary>
        public struct StreamInfo
        {
            public IDeviceLink Link;
            public UInt32 Code;
            public MemoryStream Stream;
            public int DataItem;
        }

        /// <summary>
        /// The device address written into every request and into the device probe query. PortOpen
        /// and PortClose do not change it.
        /// </summary>
        static byte globalAddress = 255;// NotPresent by default
        public static byte DeviceConnectionAddress { get { return globalAddress; } set { globalAddress = value; } }

        // The Connection Cache
        private static OSIApplicationLayer api;
        /// <summary>
        /// Holds the result of the last ScanConnections call. ScanConnections returns this same
        /// list object, so a later scan also changes the list a caller kept.
        /// </summary>
        static List<PortDescription> cList = new List<PortDescription>();

        /// <summary>
        /// Rebuilds the connection cache: local serial port names come first as Hardware entries,
        /// then the current network discoveries as Ethernet entries.
        /// </summary>
        public static List<PortDescription>ScanConnections()
        {
            string[] sList;
            DiscoveryTelegrams tg;
            int index;

            // The cache is emptied before the scan, so ports that went away drop out.
            cList.Clear();
            sList = SerialPort.GetPortNames();
            for (index = 0; index < sList.Length; index++)
                cList.Add(new PortDescription(sList[index], PortType.Hardware));
            // --------
            tg = NetDiscovery.GetDiscoveries();
            // No discoveries, or a null result, just leaves the list with the serial ports only.
            if (tg != null && tg.Length > 0)
            {
                for (index = 0; index < tg.Length; index++)
                    cList.Add(new PortDescription(tg[index].ToString(), PortType.Ethernet, tg[index]));
            }
            // --------
            return cList;
        }

        /// <summary>
        /// Looks a port up by text, matching ToString() of each cached entry. Returns null for an
        /// empty name or when the last scan did not find it, so callers should scan first.
        /// </summary>
        public static PortDescription GetConnection(string name)
        {
            if (cList != null && !string.IsNullOrEmpty(name))
            {
                for (int index = 0; index < cList.Count; index++)
                    if (name == cList[index].ToString())
                        return cList[index];
            }
            return null;
        }

        /// <summary>
        /// True from a successful PortOpen until PortClose. It does not check whether the link
        /// still answers.
        /// </summary>
        public static bool PortIsOnline { get { return api != null; } }

        /// <summary>
        /// Opens the single application-layer link. Any link already open is closed first, even
        /// when validation then fails, so a bad call always leaves the port closed.
        /// </summary>
        public static PortError PortOpen(PortDescription info, string options)
        {
            // PortClose also empties the job queue and re-arms the one-time invalid-port notice.
            PortClose();

            if (info == null || string.IsNullOrEmpty(info.Name))
                return PortError.InvalidPort;

            if (string.IsNullOrEmpty(options))
                return PortError.InvalidParameter;

            // The layer is assigned to api before Open returns, and the queue thread checks api
            // for null only. So jobs may start as soon as Open succeeds.
            api = new OSIApplicationLayer(info, options);
            // When Open fails, the layer is closed and dropped so that PortIsOnline stays false.
            if (!api.Open())
            {
                api.Close();
                api = null;
            }

            return api != null ? PortError.None : PortError.PortError;
        }

        /// <summary>
        /// Drops all pending jobs and any pending sample read before closing, so nothing queued for
        /// the old link runs on a new one.
        /// </summary>
        public static void PortClose()
        {
            // Re-arms _testPortOpen, so the next job queued without a port raises
            // OnInvalidPortException again.
            initialRead = true;
            AbortAllPolls();
            if (api != null)
                api.Close();
            api = null;
        }

        /// <summary>
        /// Empty while no port is open; otherwise the layer's own ToString().
        /// </summary>
        public static string PortCurrentName { get { return api != null ? api.ToString() : string.Empty;} }

        /// <summary>
        /// A single transfer: a key, which is the start address passed to the link, plus a byte
        /// count. For reads the stream's preset length carries the requested size, and the executor
        /// then fills the stream with the reply. For writes the stream holds the data to send.
        /// </summary>
        public struct IOTask
        {
            /// <summary>
            /// The requested size. _getJobSize uses it to set the stream length again before an
            /// Execute job runs.
            /// </summary>
            public int Length;
            /// <summary>
            /// Internal, so outside code gets Read or Write only through the constructors;
            /// SampleRead is set by the queue itself.
            /// </summary>
            internal IOTaskType TaskType;
            public string UserMessage;
            public UInt32 Key;
            public MemoryStream Stream;
            public MemoryStream AuxStream;
            public UInt32 Code;
            public int DataItem;
            
            /// <summary>
            /// Read constructors preallocate the stream to count zero bytes. For example new
            /// IOTask(0x1000, 64) gives a 64-byte stream, and _executeRead asks for 64 bytes
            /// starting at key 0x1000.
            /// </summary>
            public IOTask(UInt32 key, UInt16 count)
            {
                this.Length = count;
                this.TaskType = IOTaskType.Read;
                this.UserMessage = null;
                this.Key = key;
                this.Stream = _createStream(count);
                this.Code = 0;
                this.DataItem = 0;
                this.AuxStream = null;
            }
            public IOTask(UInt32 key, UInt16 count, UInt32 code)
            {
                this.Length = count;
                this.TaskType = IOTaskType.Read;
                this.UserMessage = null;
                this.Key = key;
                this.Stream = _createStream(count);
                this.Code = code;
                this.DataItem = 0;
                this.AuxStream = null;
            }
            public IOTask(UInt32 key, UInt16 count, UInt32 code, MemoryStream auxStream)
            {
                this.Length = count;
                this.TaskType = IOTaskType.Read;
                this.UserMessage = null;
                this.Key = key;
                this.Stream = _createStream(count);
                this.Code = code;
                this.DataItem = 0;
                this.AuxStream = auxStream;
            }
            public IOTask(string msg, UInt32 key, UInt16 count, UInt32 code)
            {
                this.Length = count;
                this.TaskType = IOTaskType.Read;
                this.UserMessage = msg;
                this.Key = key;
				// For counts above 10000 the stream starts empty, so its length does not carry the
				// size. A read of such a task requests nothing unless its length is set later, as
				// _getJobSize does for Execute jobs.
				if (count > 10000)
				{
					this.Stream = new MemoryStream();
				}
				else
					this.Stream = _createStream(count);
                this.Code = code;
                this.DataItem = 0;
                this.AuxStream = null;
            }
            public IOTask(string msg, UInt32 key, UInt16 count, UInt32 code, MemoryStream auxStream)
            {
                this.Length = count;
                this.TaskType = IOTaskType.Read;
                this.UserMessage = msg;
                this.Key = key;
				if (count > 10000)
				{
					this.Stream = new MemoryStream();
				}
				else
					this.Stream = _createStream(count);
                this.Code = code;
                this.DataItem = 0;
                this.AuxStream = auxStream;
            }
            /// <summary>
            /// Write constructors take the length from the stream given, and keep a reference to
            /// that stream without copying it.
            /// </summary>
            public IOTask(UInt32 key, MemoryStream stream)
            {
                this.Length = (int)stream.Length;
                this.TaskType = IOTaskType.Write;
                this.UserMessage = null;
                this.Key = key;
                this.Stream = stream;
                this.Code = 0;
                this.DataItem = 0;
                this.AuxStream = null;
            }
            public IOTask(UInt32 key, MemoryStream stream, UInt32 code)
            {
                this.Length = (int)stream.Length;
                this.TaskType = IOTaskType.Write;
                this.UserMessage = null;
                this.Key = key;
                this.Stream = stream;
                this.Code = code;
                this.DataItem = 0;
                this.AuxStream = null;
            }
            public IOTask(string msg, UInt32 key, MemoryStream stream, UInt32 code)
            {
                this.Length = (int)stream.Length;
                this.TaskType = IOTaskType.Write;
                this.UserMessage = msg;
                this.Key = key;
                this.Stream = stream;
                this.Code = code;
                this.DataItem = 0;
                this.AuxStream = null;
            }
            /// <summary>
            /// Identifies a task by type and key only. Size and data are not compared, so two reads
            /// of the same key with different counts match.
            /// </summary>
            public bool IsEqual(IOTaskType jType, UInt32 key)
            {
                return (TaskType == jType && Key == key);
            }
            /// <summary>
            /// Reuses an existing stream by resizing it, and allocates one only when none is
            /// present.
            /// </summary>
            public void Reset(IOTaskType jType, uint key, ushort count)
            {
                TaskType = jType;
                Key = key;
                if (Stream == null)
                    Stream = _createStream(count);
                else
                    Stream.SetLength(count);
            }

            /// <summary>
            /// SetLength on an empty MemoryStream zero-fills, so the new stream has count readable
            /// bytes.
            /// </summary>
            private static MemoryStream _createStream(int count)
            {
                MemoryStream rv = new MemoryStream();
                rv.SetLength(count);
                return rv;
            }
            /// <summary>
            /// Shows the user message when there is one, else the numeric key, after the task type,
            /// e.g. "Read : 4096".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} : {1}", TaskType, string.IsNullOrEmpty(UserMessage) ? Key.ToString() : UserMessage);
            }
        }
        // -------------------------------
        //  Shared poller
        // -------------------------------
        public struct SharedDataRegistryKey
        {
            /// <summary>
            /// Identifies a shared-data poll: the read task to run and the section code whose
            /// parser consumes the bytes. The task is built with the Read constructor, so the
            /// stream length starts at count.
            /// </summary>
            public IOTask Task;
            public SectionCode SCode;

            public SharedDataRegistryKey(UInt32 key, UInt16 count, SectionCode sCode)
            {
                this.Task = new IOTask(key, count);
                this.SCode = sCode;
            }
            /// <summary>
            /// Two keys count as equal when their hash codes match. Different keys whose key and
            /// length XOR to the same value are treated as equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is SharedDataRegistryKey)
                    return (this.GetHashCode() == obj.GetHashCode());
                return false;
            }
            /// <summary>
            /// Key XOR stream length. For example key 0x100 with a 16-byte stream gives 0x110. The
            /// result changes whenever the stream is resized, as the timer thread does before each
            /// poll.
            /// </summary>
            public override int GetHashCode()
            {
                int rv = (int)Task.Key;
                rv ^= (int)Task.Stream.Length;
                return rv;
            }
        }

        /// <summary>
        /// Registered shared-data polls. Every access locks on this list, because
        /// SetRegisteredPollState runs on caller threads and the timer thread walks the list.
        /// </summary>
        static List<ioJob> sharedPolls = new List<ioJob>();
        /// <summary>
        /// Binds an application and section to a listener. ISec is the parser that turns the raw
        /// poll bytes into section data.
        /// </summary>
        class SharedDataRegistry
        {
            public IDeviceApplication IApp = null;
            public OnReceiveSharedData Listener = null;
            public SharedDataRegistryKey Key;
            public IDeviceSection ISec = null;
            /// <summary>
            /// Counts 50 ms timer ticks since this poll was last queued.
            /// </summary>
            public int LastPollSkip = 0;

            /// <summary>
            /// The section is looked up once, here. A failed lookup is reported and leaves ISec
            /// null, and SetRegisteredPollState then refuses to register the poll.
            /// </summary>
            internal SharedDataRegistry(IDeviceApplication pIApp, SharedDataRegistryKey key, OnReceiveSharedData callback)
            {
                this.IApp = pIApp;
                this.Listener = callback;
                this.Key = key;
                try
                {
                    this.ISec = pIApp[key.SCode];
                }
                catch (Exception ex)
                {
                    Program.PostException(ex, true);
                    ISec = null;
                }
            }
        }
        /// <summary>
        /// Turns periodic polling of one application's section on or off. Entries are matched by
        /// application instance and section code; the rest of the key is not compared.
        /// </summary>
        public static void SetRegisteredPollState(IDeviceApplication iApp, SharedDataRegistryKey key, bool state, OnReceiveSharedData callback)
        {
            int index;
            ioJob rec = null;
            // The search and the add or remove happen under one lock, so two callers cannot both
            // register the same section.
            lock (sharedPolls)
            {
                // ----------------
                for (index = 0; index < sharedPolls.Count; index++)
                    if (sharedPolls[index].sd.IApp == iApp)
                        if (sharedPolls[index].sd.Key.SCode == key.SCode)
                        {
                            rec = sharedPolls[index];
                            break;
                        }
                // ----------------
                if (state)
                {// Q: go active
                    // A second registration of the same section is ignored and keeps the first
                    // callback and key.
                    if (rec != null)// it is already registered...
                        return;
                    // The new job reads over the application's own Link, not over a link passed by
                    // the caller.
                    SharedDataRegistry reg = new SharedDataRegistry(iApp, key, callback);
                    if (reg.ISec != null)
                        sharedPolls.Add(new ioJob(iApp.Link, reg));
                }
                else if (rec != null)
                    sharedPolls.Remove(rec);
            }
        }

        // -------------------------------
        //  Sample Reader
        // -------------------------------
        private struct iSampleRequest
        {
            public OnSamplesReceived Callback;
            public IOTask Task;
            public IDeviceLink ILink;
        };
        /// <summary>
        /// Only one sample-query callback exists; a new registration replaces the old one. Passing
        /// null stops the timer from calling it.
        /// </summary>
        static OnSampleQuery rxsQueryCb = null;
        static object rxsQueryObj = null;

        public static void RegisterSampleReader(OnSampleQuery cb, object asyncObj)
        {
            rxsQueryCb = cb;
            rxsQueryObj = asyncObj;
        }
        /// <summary>
        /// Holds a sample read in the queue's single slot instead of adding a job. While another
        /// sample read is still pending the request is dropped.
        /// </summary>
        public static void ReadSamples(IDeviceLink iLink, string pMsg, UInt32 key, UInt16 count, OnSamplesReceived callback, object asyncObj)
        {
            pendingItems.SampleReadEnqueue(iLink, key, count, callback, asyncObj);
        }
        public static void ReadSamples(IDeviceLink iLink, string pMsg, UInt32 key, UInt16 count, OnSamplesReceived callback)
        {
            pendingItems.SampleReadEnqueue(iLink, key, count, callback);
        }


        /// <summary>
        /// The aux stream is appended to every request packet, but only on the class E read path.
        /// </summary>
        public static void Read(IDeviceLink iLink, string pMsg, UInt32 key, UInt16 count, OnReceiveData callback, object asyncObject, MemoryStream auxInfo)
		{
			IOTask task = new IOTask(pMsg, key, count, 0U, auxInfo);
			ioJob proj = new ioJob(iLink, task, asyncObject, callback);
			_enqueueProject(proj);
		}
        public static void Read(IDeviceLink iLink, string pMsg, UInt32 key, UInt16 count, OnReceiveData callback, object asyncObject)
        {
            IOTask task = new IOTask(pMsg, key, count, 0);
            ioJob proj = new ioJob(iLink, task, asyncObject, callback);
            _enqueueProject(proj);
        }
        public static void Read(IDeviceLink iLink, string pMsg, UInt32 key, UInt16 count, OnReceiveData callback)
        {
            IOTask task = new IOTask(pMsg, key, count, 0);
            ioJob proj = new ioJob(iLink, task, null, callback);
            _enqueueProject(proj);
        }
        /// <summary>
        /// The job stays in the queue until the timer thread has counted down delayTicks20Hz ticks
        /// of 50 ms. For example 20 ticks delay the job about one second before Dequeue may return
        /// it.
        /// </summary>
        public static void ReadDelayed(IDeviceLink iLink, string pMsg, UInt32 key, UInt16 count, OnReceiveData callback, object asyncObject, int delayTicks20Hz)
        {
            IOTask task = new IOTask(pMsg, key, count, 0);
            ioJob proj = new ioJob(iLink, task, asyncObject, callback);
            proj.DelayCount = delayTicks20Hz;
            _enqueueProject(proj);
        }
        /// <summary>
        /// The stream is sent from its current contents up to its length; _executeWrite rewinds it
        /// first.
        /// </summary>
        public static void Write(IDeviceLink iLink, string pMsg, UInt32 key, MemoryStream stream, OnReceiveData callback)
        {
            IOTask task = new IOTask(pMsg, key, stream, 0);
            ioJob proj = new ioJob(iLink, task, null, callback);
            _enqueueProject(proj);
        }
        /// <summary>
        /// Runs the tasks in order as one job, stopping at the first failure. The callback always
        /// fires once, with streams for every task, even after a failure.
        /// </summary>
        public static void Execute(IDeviceLink iLink, List<IOTask> list, object asyncObj, OnCompleteJob callback)
        {
            ioJob proj = new ioJob(iLink, list, asyncObj, callback);
            _enqueueProject(proj);
        }
        public static void Execute(IDeviceLink iLink, IOTask[] list, object asyncObj, OnCompleteJob callback)
        {
            ioJob proj = new ioJob(iLink, list, asyncObj, callback);
            _enqueueProject(proj);
        }

        // -------------------------------
        //   Job Queue Execution
        // -------------------------------
        private class ioJobQueue
        {
            /// <summary>
            /// Guards items and the sample-read slot. It is a private object, so callbacks made
            /// from outside cannot deadlock on it.
            /// </summary>
            object lockObj = new object();
            List<ioJob> items = new List<ioJob>();
            OnSamplesReceived sampleReadCallback = null;
            /// <summary>
            /// The single sample-read slot. A non-null sampleReadLink marks it as pending.
            /// </summary>
            IOTask sampleReadJob;
            object sampleReadAsyncObj;
            IDeviceLink sampleReadLink = null;

            /// <summary>
            /// Clears the callback and link, so SampleReadExecute finds nothing to run and
            /// SampleReadPending turns false.
            /// </summary>
            private void _sampleReadCancel()
            {
                sampleReadLink = null;
                sampleReadCallback = null;
            }
            public bool SampleReadPending { get { return (sampleReadLink != null); } }

            /// <summary>
            /// Runs the pending sample read, if there is one. The queue thread calls this before
            /// each job and between the tasks of a job, so samples keep flowing during long
            /// transfers.
            /// </summary>
            public void SampleReadExecute()
            {
                IDeviceLink link;
                IOTask job;
                OnSamplesReceived callback;
                object asyncObj;
                // The slot is copied under the lock and the read runs outside it, so enqueue and
                // cancel calls do not wait on serial I/O.
                lock (lockObj)
                {
                    link = sampleReadLink;
                    job = sampleReadJob;
                    callback = sampleReadCallback;
                    asyncObj = sampleReadAsyncObj;
                }
                if (link != null)
                {
                    // The true flag lets the class E reader take any reply length instead of
                    // waiting for a fixed size.
                    ResponseCode code = _executeRead(link, job, true);
                    try
                    {
                        // Invoke blocks this thread until the UI thread has run the callback. The
                        // next job therefore does not start while the UI is still handling the
                        // samples.
                        CommAPI.mainForm.Invoke(callback, code, job.Stream, job.Key, asyncObj);
                    }
                    catch (Exception ex)
                    {
                        Program.PostException(ex, true);
                    }
                    // The slot is cleared only after the callback, so the timer thread does not
                    // ask for the next sample read while this one is still being delivered.
                    lock (lockObj)
                    {
                        sampleReadCallback = null;
                        sampleReadLink = null;
                    }
                }
            }

            /// <summary>
            /// Accepts a request only when the slot is empty. Later requests made while one is
            /// pending are dropped, not queued.
            /// </summary>
            public void SampleReadEnqueue(IDeviceLink link, uint key, ushort count, OnSamplesReceived callback, object asyncObj)
            {
                if (sampleReadLink == null)
                {
                    lock (lockObj)
                    {
                        sampleReadJob = new IOTask(key, count);
                        sampleReadJob.TaskType = IOTaskType.SampleRead;
                        sampleReadCallback = callback;
                        sampleReadLink = link;
                        sampleReadAsyncObj = asyncObj;
                    }
                }
            }

            public void SampleReadEnqueue(IDeviceLink link, uint key, ushort count, OnSamplesReceived callback)
            {
                if (sampleReadLink == null)
                {
                    lock (lockObj)
                    {
                        sampleReadJob = new IOTask(key, count);
                        sampleReadJob.TaskType = IOTaskType.SampleRead;
                        sampleReadCallback = callback;
                        sampleReadLink = link;
                    }
                }
            }

            /// <summary>
            /// Adds a job only if no equal job is already waiting. Shared polls use this, so a slow
            /// link does not collect copies of the same poll.
            /// </summary>
            public void EnqueueSingleton(ioJob project)
            {
                lock (lockObj)
                {
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].IsEqual(project))
                            return;
                    // Device probes go to the front so detection is not held behind queued
                    // transfers; everything else keeps arrival order.
                    if (project.IsDeviceTest)
                        items.Insert(0, project);// Device Test
                    else
                        items.Add(project);// Polls & Q
                }
            }

            /// <summary>
            /// A null job is ignored. Unlike EnqueueSingleton this method allows duplicates.
            /// </summary>
            public void Enqueue(ioJob project)
            {
                if (project != null)
                {
                    lock (lockObj)
                    {
                        if (project.IsDeviceTest)
                            items.Insert(0, project);// Device Test
                        else
                            items.Add(project);// Polls & Q
                    }
                }
            }

            /// <summary>
            /// Returns the first job whose delay has run out, or null. Delayed jobs keep their
            /// place, and later ready jobs may pass them.
            /// </summary>
            public ioJob Dequeue()
            {
                ioJob rv = null;
                lock (lockObj)
                {
                    for (int index = 0; index < items.Count; index++)
                    {
                        if (items[index].DelayCount <= 0)
                        {
                            rv = items[index];
                            items.RemoveAt(index);
                            break;
                        }
                    }
                    return rv;
                }
            }

            /// <summary>
            /// Called on each 50 ms timer tick; counts stop at zero.
            /// </summary>
            public void UpdateDelayCounts()
            {
                lock (lockObj)
                {
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].DelayCount > 0)
                            items[index].DelayCount--;
                }
            }

            public void RemoveAll(OnCompleteJob pCallback)
            {
                lock (lockObj)
                {
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].IsEqual(pCallback))
                        {
                            // Stepping the index back after RemoveAt rechecks the element that
                            // moved into the freed slot, so adjacent matches are all removed.
                            items.RemoveAt(index);
                            index--;
                        }
                }
            }
            public void RemoveAll(OnReceiveData pCallback)
            {
                lock (lockObj)
                {
                    // Removing OnReceiveData listeners also cancels any pending sample read,
                    // whoever queued it.
                    _sampleReadCancel();
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].IsEqual(pCallback))
                        {
                            items.RemoveAt(index);
                            index--;
                        }
                }
            }
            /// <summary>
            /// Empties the queue and the sample-read slot. Jobs already taken by the queue thread
            /// still run and still call back.
            /// </summary>
            public void Clear()
            {
                lock (lockObj)
                {
                    _sampleReadCancel();
                    items.Clear();
                }
            }
        }
        // -------------------------------
        static bool initialRead = true;
        // -------------------------------
        private class ioJob
        {
            /// <summary>
            /// A job uses exactly one callback kind: callbackJob for Execute, callbackPoll for Read
            /// and Write, callbackDev for a probe, or none when sd marks a shared poll.
            /// </summary>
            private OnCompleteJob callbackJob = null;
            private OnReceiveData callbackPoll = null;
            
            private OnDeviceFound callbackDev = null;
            
            /// <summary>
            /// For a device probe this field carries the detected link, set by SetDeviceResponse,
            /// instead of a caller's state object.
            /// </summary>
            private object asynchObj = null;
            private IOTask[] jobs;
            internal SharedDataRegistry sd;
            /// <summary>
            /// Remaining 50 ms ticks before Dequeue may return the job.
            /// </summary>
            public int DelayCount = 0;
            public ResponseCode RspCode = ResponseCode.Unknown;
            public IDeviceLink Link;
            /// <summary>
            /// Total bytes across the tasks, used to size the progress bar. It is 0 for single Read
            /// or Write jobs.
            /// </summary>
            public int JobSize;

            /// <summary>
            /// Returns a copy of the task struct. Changes to its fields are lost, but its Stream
            /// still refers to the job's stream.
            /// </summary>
            public IOTask this[int index] { get { return jobs[index]; } }
            public int Length { get { return jobs.Length; } }
            public bool IsDeviceTest { get { return (callbackDev != null); } }

            /// <summary>
            /// A probe job has no link and no tasks; _enqueueProject accepts it anyway because
            /// IsDeviceTest is true.
            /// </summary>
            public ioJob(OnDeviceFound call)
            {
                this.callbackDev = call;
            }
            public ioJob(IDeviceLink link, IOTask item, object async, OnReceiveData call)
            {
                this.Link = link;
                this.jobs = new IOTask[]{item};
                this.asynchObj = async;
                this.callbackPoll = call;
                this.JobSize = 0;
            }
            /// <summary>
            /// The list is copied to an array, so later changes to the caller's list do not affect
            /// the job.
            /// </summary>
            public ioJob(IDeviceLink link, List<IOTask> list, object async, OnCompleteJob call)
            {
                this.Link = link;
                this.jobs = list.ToArray();
                this.asynchObj = async;
                this.callbackJob = call;
                this.JobSize = _getJobSize(this.jobs);
            }
            public ioJob(IDeviceLink link, IOTask[] list, object async, OnCompleteJob call)
            {
                this.Link = link;
                this.jobs = list;
                this.asynchObj = async;
                this.callbackJob = call;
                this.JobSize = _getJobSize(this.jobs);
            }
            public ioJob(IDeviceLink link, SharedDataRegistry reg)
            {
                this.Link = link;
                this.jobs = new IOTask[1];
                // Copies the key's task struct, and the stream reference with it. The timer
                // thread's resize and the section's parse therefore work on the same buffer as the
                // registry key.
                this.jobs[0] = reg.Key.Task;
                this.asynchObj = null;// For now
                this.sd = reg;
            }
            /// <summary>
            /// Two different jobs match only if both of their callbacks are the same and
            /// their tasks have the same types and keys in the same order.
            /// </summary>
            public bool IsEqual(ioJob proj)
            {
                // A job always passes the callback test against itself; two different jobs must
                // share both callback fields.
                if (this != proj)
                    if (callbackJob != proj.callbackJob || callbackPoll != proj.callbackPoll)
                        return false;
                // Probe jobs have no tasks, so they never equal any job, and EnqueueSingleton
                // never treats them as duplicates.
                if (this.jobs != null)
                {
                    if (this.jobs.Length != proj.jobs.Length)
                        return false;
                    for (int index = 0; index < jobs.Length; index++)
                        if (!jobs[index].IsEqual(proj.jobs[index].TaskType, proj.jobs[index].Key))
                            return false;
                    return true;
                }
                return false;
            }
            public bool IsEqual(OnCompleteJob cb)
            {
                return (callbackJob == cb);
            }
            public bool IsEqual(OnReceiveData cb)
            {
                return (callbackPoll == cb);
            }
            /// <summary>
            /// Runs on the queue thread after the job's tasks have run, and hands the result to the
            /// UI thread through form.Invoke. Exceptions from the callback are reported and not
            /// passed on, so the queue thread keeps running.
            /// </summary>
            public void ExecuteCallback(Form form)
            {
                int index;
                // ---------
                try
                {
                    if (callbackDev != null)
                        form.Invoke(callbackDev, (IDeviceLink)this.asynchObj);
                    else
                    {
                        // Every stream is rewound, because the readers and writers leave them at
                        // their end or at a chunk boundary.
                        for (index = 0; index < this.jobs.Length; index++)
                            this.jobs[index].Stream.Seek(0, SeekOrigin.Begin);
                        if (callbackJob != null && jobs != null)
                        {
                            // One StreamInfo per task, in the order the tasks were given, all
                            // tagged with the job's link.
                            StreamInfo[] sList = new StreamInfo[this.jobs.Length];
                            for (index = 0; index < sList.Length; index++)
                            {
                                sList[index].Link = this.Link;
                                sList[index].Code = this.jobs[index].Code;
                                sList[index].Stream = this.jobs[index].Stream;
                                sList[index].DataItem = this.jobs[index].DataItem;
                            }
                            form.Invoke(callbackJob, this.RspCode, sList, this.asynchObj);
                        }
                        else if (callbackPoll != null)
                            form.Invoke(callbackPoll, this.RspCode, this.jobs[0].Stream, this.asynchObj);
                        else if (sd != null)
						{
							// Failed shared polls are dropped silently, and the listener only ever
							// sees sections parsed from a complete reply.
							if (this.RspCode == ResponseCode.Success)
							{
								sd.ISec.Read(this.jobs[0].Stream);
								form.Invoke(sd.Listener, sd.ISec);
							}
						}
                    }
                }
                catch(Exception ex)
                {
                    Program.PostException(ex, true);
                }
            }
            /// <summary>
            /// Stores the probe result for ExecuteCallback to pass to OnDeviceFound.
            /// </summary>
            public void SetDeviceResponse(IDeviceLink iLink)
            {
                this.asynchObj = iLink;
            }

            /// <summary>
            /// Sets each task's stream to its requested length, which also sizes streams created
            /// empty for counts above 10000, and returns the sum. For example tasks of 100 and 50
            /// bytes give 150.
            /// </summary>
            private static int _getJobSize(IOTask[] tasks)
            {
                int rv = 0;
                for (int index = 0; index < tasks.Length; index++)
                {
                    tasks[index].Stream.SetLength(tasks[index].Length);
                    rv += (int)tasks[index].Stream.Length;
                }
                return rv;
            }
        }

        // -------------------------------

        static byte[] rxScoop = new byte[2048];
        /// <summary>
        /// Staging buffer for one write packet's payload, reused by every write on the queue
        /// thread.
        /// </summary>
        static byte[] txScoop = new byte[2048];
        static List<IOTask> tasks = new List<IOTask>();
        /// <summary>
        /// The one job queue shared by the public API, the timer thread and the queue thread.
        /// </summary>
        static ioJobQueue pendingItems = new ioJobQueue();

		/// <summary>
		/// queueThread runs the jobs; timerThread counts delays and creates periodic work. Both are
		/// background threads, so they do not keep the process alive.
		/// </summary>
		static Thread queueThread, timerThread;
		static MainForm mainForm;
        /// <summary>
        /// Forwards to the main form. The form must already have been set by Initialize.
        /// </summary>
        public static void ClearProgressBar()
        {
            mainForm.CommClearProgress();
        }

        /// <summary>
        /// Both worker loops run while this is true; Dispose sets it false.
        /// </summary>
        static bool doRun = true;
        /// <summary>
        /// Counts timer ticks so the sample query fires every second tick.
        /// </summary>
        static uint doRunSkip = 0;
        /// <summary>
        /// Must be called once, before any job is queued, because both threads and all progress
        /// calls use mainForm.
        /// </summary>
        public static void Initialize(MainForm frm)
        {
            mainForm = frm;
            CommAPI.ScanConnections();
            // ----------
            queueThread = new Thread(_queueThreadProc);
            queueThread.IsBackground = true;
            queueThread.Name = "CommAPI Queue Manager";
            queueThread.Start();
            timerThread = new Thread(_timerThreadProc);
            timerThread.IsBackground = true;
            timerThread.Name = "Auto. insert Queue Manager";
            timerThread.Start();
        }
        /// <summary>
        /// One-shot flag: the next failed reply in a class E read or in a write gets extra receive
        /// attempts, and the flag is cleared once it has been used.
        /// </summary>
        static bool isSingleRetry = false;
        public static void SetSingleRetry() { isSingleRetry = true; }

        /// <summary>
        /// Queues a probe at the front of the queue. Its result arrives at the callback as a link,
        /// or as null when nothing known answered.
        /// </summary>
        public static void TestForDevice(OnDeviceFound callback)
        {
            ioJob project = new ioJob(callback);
            _enqueueProject(project);
        }
        /// <summary>
        /// A null callback is ignored here, whereas the overload without arguments clears
        /// everything.
        /// </summary>
        public static void AbortAllPolls(OnReceiveData callback)
        {
            if (callback != null)
                pendingItems.RemoveAll(callback);
        }
        public static void AbortAllPolls(OnCompleteJob callback)
        {
            if (callback != null)
                pendingItems.RemoveAll(callback);
        }
        public static void AbortAllPolls()
        {
            pendingItems.Clear();
        }
        
        /// <summary>
        /// Stops the threads before clearing the queue and closing the port.
        /// </summary>
        public static void Dispose()
        {
            queueThread.Abort();
            timerThread.Abort();
            AbortAllPolls();
            PortClose();
            doRun = false;
        }

        /// <summary>
        /// Jobs without a link are discarded without a callback, unless they are device probes.
        /// </summary>
        private static void _enqueueProject(ioJob job)
        {
            if(job.Link!=null || job.IsDeviceTest)
            {
                _testPortOpen();
                pendingItems.Enqueue(job);
            }
        }
        /// <summary>
        /// Warns only once per arming. Jobs are still queued when no port is open, and the queue
        /// thread then discards them.
        /// </summary>
        private static void _testPortOpen()
        {
            if (initialRead)
            {
                initialRead = false;
                if (api == null)
                    if (OnInvalidPortException != null)
                        OnInvalidPortException();
            }
        }

        /// <summary>
        /// Shared request and reply buffers. Only the queue thread uses them, so one transfer never
        /// overlaps another.
        /// </summary>
        private static MemoryStream _streamRx = new MemoryStream();
        private static MemoryStream _streamTx = new MemoryStream();
        /// <summary>
        /// Drives all timed work at a 50 ms tick.
        /// </summary>
        private static void _timerThreadProc(object state)
        {
            while (doRun)
            {
                Thread.Sleep(50);
                // ---------
                pendingItems.UpdateDelayCounts();
                // ---------
                if (++doRunSkip >= 2)
                {
                    // The query callback runs on this thread; it is expected to call ReadSamples,
                    // which fills the slot.
                    if (rxsQueryCb != null)
                        if (!pendingItems.SampleReadPending)
                            rxsQueryCb(rxsQueryObj);
                    doRunSkip = 0;
                }
                // ---------
                lock (sharedPolls)
                {
                    for (int index = 0; index < sharedPolls.Count; index++)
                    {
                        ioJob reg = sharedPolls[index];
                        // At 15 ticks of 50 ms each registered section is re-polled about every
                        // 750 ms.
                        if (++reg.sd.LastPollSkip >= 15)
                        {
                            sharedPolls[index].sd.LastPollSkip = 0;
                            // Sizes the read to the section's bit size rounded down to whole
                            // bytes; for example 100 bits give 12 bytes. The stream is shared with
                            // the job, so the size takes effect even though the indexer returns a
                            // copy.
                            sharedPolls[index][0].Stream.SetLength(sharedPolls[index].sd.ISec.BitSize >> 3);
                            // The singleton enqueue leaves only one copy waiting when the link is
                            // slower than the poll rate.
                            pendingItems.EnqueueSingleton(reg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Executes queued work one job at a time until Dispose.
        /// </summary>
        private static void _queueThreadProc(object state)
        {
            while (doRun)
            {
                // -----------------
                if (api == null)
                {
                    // With no port open, everything queued is discarded without callbacks, which
                    // keeps stale jobs from running once a port opens.
                    pendingItems.Clear();
                    Thread.Sleep(200);
                }
                else
                {
                    // A pending sample read is served before each new job.
                    pendingItems.SampleReadExecute();
                    // Null when the queue is empty or when all queued jobs are still delayed.
                    ioJob project = pendingItems.Dequeue();
                    if (project != null)
                    {
                        if (project.IsDeviceTest)
                            _testDeviceType(project);
                        else
                        {
                            // api is checked again because PortClose on another thread can clear
                            // it after the outer check.
                            project.RspCode = (api != null) ? ResponseCode.Success : ResponseCode.InvalidPort;
                            // -----------
                            if (api != null)
                            {
                                // Progress is sized to JobSize before the first task, and the
                                // readers and writers step it per packet.
                                mainForm.CommInitializeProgress(project.JobSize);
                                for (int index = 0; index < project.Length; index++)
                                {
									mainForm.CommShowMessage(project[index].UserMessage);
                                    // Write tasks go to _executeWrite; Read and SampleRead tasks
                                    // go to _executeRead.
                                    ResponseCode rsp = (project[index].TaskType == IOTaskType.Write) ? _executeWrite(project.Link, project[index]) : _executeRead(project.Link, project[index], false);
                                    if (rsp != ResponseCode.Success)
                                    {
                                        project.RspCode = rsp;
                                        break;
                                    }
                                    // Running sample reads between tasks keeps them live during
                                    // long Execute jobs.
                                    pendingItems.SampleReadExecute();
                                }
                            }
                            // -----------
                            Thread.Sleep(10);// Let the user calm down then I want to see progress -Control
                            // Clears the status message after the job.
                            mainForm.CommShowMessage(null);
                        }
                        // -----------
                        project.ExecuteCallback(mainForm);
                    }
                    // The pause after each job limits polling to roughly ten jobs per second, plus
                    // transfer time.
                    Thread.Sleep(100);
                }
            }
        }

        private static void _resetStreams()
        {
            _streamRx.SetLength(0);
            _streamTx.SetLength(0);
        }
        /// <summary>
        /// Sends an OS query to globalAddress and tries to recognise the reply. The order of checks
        /// is class C, then class D on text from byte 8, then class E on text from byte 9.
        /// </summary>
        private static void _testDeviceType(ioJob proj)
        {
            IDeviceLink iDev = null;
            if (api != null)
            {
                // A probe tries to reopen a link that has dropped before querying it.
                if(!api.IsOpen)
                    api.Open(); 
                try
                {
                    api.Output(Devices.ClassE.Service.GetOSQuery(globalAddress));
                    // Any non-success reply, or a reply of 8 bytes or fewer, leaves the result
                    // null.
                    if (api.Input(_streamRx) == OSIApplicationLayer.ResponseCode.Success)
                    {
                        // AE=05 BD93 MMAE0270260104206550424E56000000
                        if (_streamRx.Length > 8)// Simple overhead for UNET's packet
                        {
                            //Class C Service
                            _streamRx.Seek(8, SeekOrigin.Begin);
                            // The text after the 8-byte header is tested as a kernel ID, first by
                            // class C, then by class D.
                            string ver = Misc.StreamToString(_streamRx);
                            if (Devices.ClassC.Service.IsValidKernelID(ver))
                                iDev = Devices.ClassC.Service.GetDeviceLink(ver);
                            else if(Devices.ClassD.Service.IsValidKernelID(ver))
                                iDev = Devices.ClassD.Service.GetDeviceLink(ver);
                            else
                            {
                                // Class E replies carry one more header byte, so their text starts
                                // at offset 9.
                                _streamRx.Seek(9, SeekOrigin.Begin);
                                ver = Misc.StreamToString(_streamRx);
                                if(Devices.ClassE.Service.IsValidKernelID(ver))
                                    iDev = Devices.ClassE.Service.TryGetDeviceLink(ver);
                                else if(ver == "Mibedor ARM OSX2 Version 1.0.0 <60x004>")
                                {
                                    // For this one version string a configuration packet is sent
                                    // and its reply read, but iDev stays null, so the probe still
                                    // reports no device.
                                    MemoryStream auxStream = new MemoryStream();
                                    auxStream.WriteByte(globalAddress);
                                    auxStream.WriteByte(10);
                                    // With the two ORed flags the value is 0xBCC00800, sent most
                                    // significant byte first as BC C0 08 00.
                                    uint code = 0xBC000000;
                                    code |= (0xC << 20);    // TxOk
                                    code |= 1 << 11;        // Half Duplex
                                    auxStream.WriteByte((byte)(code >> 24));
                                    auxStream.WriteByte((byte)(code >> 16));
                                    auxStream.WriteByte((byte)(code >> 8));
                                    auxStream.WriteByte((byte)(code));
                                    // Number of samples to waste (calc. on IApp_Read)
                                    auxStream.WriteByte((byte)(0));            // Max
                                    auxStream.WriteByte((byte)(0));            // Min

                                    api.Output(auxStream);
                                    api.Input(_streamRx);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.PostException(ex, true);
                    iDev = null;
                }
            }
            // Stores the result, null on failure or exception, so ExecuteCallback can deliver it.
            proj.SetDeviceResponse(iDev);
        }

		/// <summary>
		/// Reads task.Stream.Length bytes starting at task.Key in packets of up to MaxPacketSize,
		/// and appends each packet's payload to the emptied stream. Class E links take their own
		/// path.
		/// </summary>
		private static ResponseCode _executeRead(IDeviceLink link, IOTask task, bool isSampleRequest)
		{
			if (link.Class == DeviceClass.ClassE)
				return _executeReadE(link, task, isSampleRequest);
			// ------------
			UInt32 key = task.Key;
			// The size comes from the stream's preset length and is capped at 8000 bytes per task.
			UInt32 remaining = (UInt32)task.Stream.Length;
			int retry = 0;
			// ---------------
			if (remaining > 8000)
				remaining = 8000;
			// ---------------
			task.Stream.SetLength(0);
			// ---------------
			try
			{
				// For example 300 bytes with a 128-byte packet size are read as 128, 128 and 44
				// bytes at key, key+128 and key+256.
				while (remaining != 0)
				{
					_resetStreams();
					// The request is built into _streamTx by the link for the shared device
					// address.
					UInt16 qty = (UInt16)((remaining > link.MaxPacketSize) ? link.MaxPacketSize : remaining);
					try
					{
						link.InitializeForRead(_streamTx, globalAddress, key, qty);
					}
					catch (Exception ex)
					{
						Program.PostException(ex, true);
						return ResponseCode.InvalidObject;
					}
					// ---------
					api.Output(_streamTx);
					OSIApplicationLayer.ResponseCode code = api.Input(_streamRx);
					bool success = false;
					if (code == OSIApplicationLayer.ResponseCode.Success)
					{

						// A packet counts only if the layer succeeded, the reply is at least the
						// header size, has no error flag, and the link verifies the address and
						// quantity.
						if (_streamRx.Length >= link.OverheadSize)
						{
							if (_hasResponseError(_streamRx))
								return ResponseCode.ErrorFunction;
							success = link.VerifyReadData(_streamRx, globalAddress, key, qty);
						}
					}
					if (success)
					{
						// The payload is everything after the link's header.
						int len = (int)(_streamRx.Length - link.OverheadSize);
						retry = 0;
						_streamRx.Seek(link.OverheadSize, SeekOrigin.Begin);
						if (len > 0)
						{
							_streamRx.Read(rxScoop, 0, len);
							task.Stream.Write(rxScoop, 0, len);
						}
						// Progress is tracked by the requested qty, not by the bytes actually
						// received.
						remaining -= qty;
						key += qty;
                        mainForm.CommUpdateProgress(qty);

						// A sample read takes only the first packet.
						if (task.TaskType == IOTaskType.SampleRead)
							break;
					}
					else
					{
						// A failure is retried once. Two failures in a row return NoResponse, and
						// the counter resets after each good packet.
						if (++retry > 1)
							return ResponseCode.NoResponse;
					}
				}
				// Rewound so that callers can read the data from its start.
				task.Stream.Seek(0, SeekOrigin.Begin);
				return ResponseCode.Success;
			}
			catch (Exception ex)
			{
				Program.PostException(ex, true);
				// After an exception the stream is emptied, so callers do not receive partial
				// data.
				task.Stream.SetLength(0);
				return ResponseCode.NoResponse;
			}
		}

        /// <summary>
        /// Class E read: like _executeRead, but it appends the aux bytes to each request, waits for
        /// a fixed reply length, and advances by the payload actually received.
        /// </summary>
        private static ResponseCode _executeReadE(IDeviceLink link, IOTask task, bool isSampleRequest)
        {
            UInt32 key = task.Key;
            UInt32 remaining = (UInt32)task.Stream.Length;
            int retry = 0;
			// ---------------
			if (remaining > 8000)
				remaining = 8000;
            // ---------------
            UInt16 maxPacket = (UInt16)link.MaxPacketSize;
            // ---------------
            task.Stream.SetLength(0);
            // ---------------
            try
            {
                while (remaining != 0)
                {
                    _resetStreams();
                    // Each packet asks for at most the link's maximum packet size.
                    UInt16 qty = (UInt16)((remaining > maxPacket) ? maxPacket : remaining);
                    try
                    {
                        link.InitializeForRead(_streamTx, globalAddress, key, qty);
                    }
                    catch (Exception ex)
                    {
                        Program.PostException(ex, true);
                        return ResponseCode.InvalidObject;
                    }

                    // The aux stream is replayed from its start into every packet after the
                    // request header.
                    if (task.AuxStream != null)
                    {
                        task.AuxStream.Seek(0, SeekOrigin.Begin);
                        for (int index = 0; index < task.AuxStream.Length; index++)
                            _streamTx.WriteByte((byte)task.AuxStream.ReadByte());
                    }

                    // ---------
                    api.Output(_streamTx);
                    OSIApplicationLayer.ResponseCode code;
                    // Sample reads accept whatever reply arrives; normal reads wait for qty
                    // payload bytes plus 8 header bytes.
                    if (isSampleRequest)
                        code = api.Input(_streamRx);
                    else
                    {
                        code = api.Input(_streamRx, qty + 8);
                        if (code != OSIApplicationLayer.ResponseCode.Success)
                        {
                            // A pending SetSingleRetry grants up to five more receive attempts for
                            // this packet and is used up here.
                            if (isSingleRetry)
                            {
                                isSingleRetry = false;
                                retry = 0;
                                for (; retry < 5; retry++)
                                {
                                    code = api.Input(_streamRx, qty + 8);
                                    if (code == OSIApplicationLayer.ResponseCode.Success)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // ---------
                    // read again when the packet ID does not match.
                    if (code == OSIApplicationLayer.ResponseCode.Success && _streamRx.Length >= link.OverheadSize)
                    {
                        // Byte 8 of the reply holds the packet ID. On a mismatch one more reply is
                        // read, which skips a late answer to an earlier request.
                        _streamRx.Seek(8, SeekOrigin.Begin);
                        if (_streamRx.ReadByte() != link.PacketID)
                            code = api.Input(_streamRx);
                    }
                    // ---------
                    if (code == OSIApplicationLayer.ResponseCode.Success && _streamRx.Length >= link.OverheadSize)
                    {
                        if (_hasResponseError(_streamRx))
                            return ResponseCode.ErrorFunction;
                        long len = _streamRx.Length - link.OverheadSize;
                        retry = 0;
                        _streamRx.Seek(link.OverheadSize, SeekOrigin.Begin);
                        if (len > 0)
                        {
                            _streamRx.Read(rxScoop, 0, (int)len);
                            task.Stream.Write(rxScoop, 0, (int)len);
                        }
                        // The counters advance by the bytes received. For example 500 remaining
                        // with a 200-byte reply leaves 300 and moves the key by 200; an empty or
                        // oversize payload ends the loop.
                        if (len > remaining) remaining = 0;
                        else if (len > 0) remaining -= (uint)len;
                        else remaining = 0;
                        key += (uint)len;
                        mainForm.CommUpdateProgress((int)len);
                    }
                    else
                    {
                        // Up to two failed packets in a row are retried; a third returns
                        // NoResponse.
                        if (++retry > 2)
                            return ResponseCode.NoResponse;
                    }

                    // A sample read ends after one attempt, whether or not that attempt succeeded.
                    if (task.TaskType == IOTaskType.SampleRead)
                        break;
                }
                task.Stream.Seek(0, SeekOrigin.Begin);
                return ResponseCode.Success;
            }
            catch (Exception ex)
            {
                Program.PostException(ex, true);
                task.Stream.SetLength(0);
                return ResponseCode.NoResponse;
            }
        }

        /// <summary>
        /// Sends the stream from its start in packets of up to MaxPacketSize, compressing each one
        /// when the link can, and waits for an acknowledgement of each packet.
        /// </summary>
        private static ResponseCode _executeWrite(IDeviceLink link, IOTask task)
        {
            int err = 0;
            UInt32 key = task.Key;
            UInt32 remaining = (UInt32)task.Stream.Length;
            task.Stream.Seek(0, SeekOrigin.Begin);
            try
            {
                // Writes over 10000 bytes throw here, so the catch below reports them and they
                // end with NoResponse.
                if (remaining > 10000)
                    throw new SystemException("Stream Error");
                while (remaining != 0)
                {
                    _resetStreams();
                    // For example 300 bytes with a 128-byte packet size go out as 128, 128 and 44
                    // bytes at key, key+128 and key+256.
                    UInt16 qty = (UInt16)((remaining > link.MaxPacketSize) ? link.MaxPacketSize : remaining);
                    UInt16 actQty = qty;

                    task.Stream.Read(txScoop, 0, qty);
                    try
                    {
                        UInt16 ratio;
                        // Compress returns the packed size in txScoop. 0 means the data stays
                        // uncompressed at qty bytes.
                        actQty = link.Compress(txScoop, qty, out ratio);
                        if (actQty == 0)
                            actQty = qty;
                        // The last argument marks the packet as compressed whenever the packed
                        // size differs from the raw size.
                        link.InitializeForWrite(_streamTx, globalAddress, key, actQty, actQty != qty);
                    }
                    catch (Exception ex)
                    {
                        Program.PostException(ex, true);
                        return ResponseCode.InvalidObject;
                    }
                    // The header built by InitializeForWrite is followed by actQty payload bytes
                    // from txScoop.
                    _streamTx.Write(txScoop, 0, actQty);
                    api.Output(_streamTx);
                    OSIApplicationLayer.ResponseCode code = api.Input(_streamRx);
                    if (code == OSIApplicationLayer.ResponseCode.Success)
                    {
						if (_hasResponseError(_streamRx))
							return ResponseCode.ErrorFunction;
                        // Key and remaining advance by the uncompressed size, because the device
                        // address space is in raw bytes.
                        remaining -= qty;
                        key += qty;
                        mainForm.CommUpdateProgress(qty);// should be the ratio of the actual amount
                    }
                    else if (isSingleRetry)
                    {
                        // A pending SetSingleRetry gives one more receive attempt for this packet;
                        // if that attempt fails, the write stops.
                        isSingleRetry = false;
                        code = api.Input(_streamRx);
                        if (code == OSIApplicationLayer.ResponseCode.Success)
                        {
                            if (_hasResponseError(_streamRx))
                                return ResponseCode.ErrorFunction;
                            remaining -= qty;
                            key += qty;
                            mainForm.CommUpdateProgress(qty);// should be the ratio of the actual amount
                        }
                        else
                            return ResponseCode.NoResponse;
                    }
                    else
                    {
                        // err is not reset after a good packet, so a second failure anywhere in
                        // the write returns NoResponse.
                        if (++err > 1)
                            return ResponseCode.NoResponse;
                        // Steps the source stream back by qty so that the same chunk is sent
                        // again.
                        task.Stream.Seek(-qty, SeekOrigin.Current);
                        continue;
                    }
                }
                return ResponseCode.Success;
            }
            catch(Exception ex)
            {
                Program.PostException(ex, true);
                return ResponseCode.NoResponse;
            }
        }

		/// <summary>
		/// Flags an error reply by the high bit of byte 1. For example 0x85 means error and 0x05
		/// does not.
		/// </summary>
		private static bool _hasResponseError(MemoryStream rspStream)
		{
            rspStream.Seek(1, SeekOrigin.Begin);
			// On a reply shorter than two bytes ReadByte gives -1, and -1 & 0x80 is 0x80, so such
			// a reply also counts as an error.
			int err = (rspStream.ReadByte() & 0x80);// echo packet needs copying
			return (err == 0x80);
		}
    }
}
