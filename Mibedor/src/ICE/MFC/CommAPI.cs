using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Text.RegularExpressions;
using System.Management;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Hardware.ClassC;
using Mibedor.Devices.Hardware.ClassD;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Hardware.ClassF;

namespace Mibedor.ICE.MFC
{
    sealed class CommAPI
    {
        #region member and const variables

        private const string mibedorUSBID = "Mibedor Device";
        private static byte globalAddress = 0xff;

        private static OSIApplicationLayer api;
        private static bool initialRead = true;

        private static PortDescription portInfo = null;
        private static string portOptions = null;

        public static InvalidPortException OnInvalidPortException;

        private static byte[] rxScoop = new byte[10000];
        private static byte[] txScoop = new byte[2048];
        private static List<CommIOTask> tasks = new List<CommIOTask>();
        private static ioJobQueue pendingItems = new ioJobQueue();
        private static Thread queueThread;
        private static Thread timerThread;
        private static CommOnProgressUpdate updateCallback = null;
        private static List<ioJob> sharedPolls = new List<ioJob>();
        private static bool isSingleRetry;

        private static List<PortDescription> cList = new List<PortDescription>();
        private static Form mainForm;

        private static CommOnSampleQuery rxsQueryCb = null;
        private static object rxsQueryObj = null;

        private static bool doRun = true;

        private static Stream _streamRx = new MemoryStream();
        private static Stream _streamTx = new MemoryStream();

        #endregion

        #region properties

        /// <summary>
        /// Property reads and writes the global device connection address.
        /// </summary>
        public static byte DeviceConnectionAddress
        {
            get { return globalAddress; }
            set { globalAddress = value; }
        }

        #endregion

        #region public static methods

        /// <summary>
        /// Method scans the serial, USB and network ports and returns a list of their descriptions.
        /// </summary>
        public static List<PortDescription> ScanConnections()
        {
            cList.Clear();
            string[] ports = SerialPort.GetPortNames();

            using(ManagementObjectSearcher ms = new ManagementObjectSearcher("SELECT * FROM WIN32_PnPEntity"))
            {
                foreach(ManagementObject mo in ms.Get())
                {
                    string valString;

                    try
                    {
                        // Only USB Plug and Play entities of the Ports class are checked against
                        // the serial port names.
                        if (!_getPropertyValue(mo, "DeviceID").StartsWith("USB"))                //USB entities have this term in their device id
                            continue;

                        string ptype = _getPropertyValue(mo, "PNPClass");
                        if (ptype != "Ports")
                            continue;

                        foreach (PropertyData pd in mo.Properties)
                        {
                            if (pd.Value == null) continue;
                            valString = pd.Value.ToString();

                            if (valString.Contains("COM") == false)
                                continue;

                            for (int index = 0; index < ports.Length; index++)
                            {
                                if (Regex.IsMatch(valString, @"\b" + Regex.Escape(ports[index]) + @"\b") == false)
                                    continue;

                                ManagementObject moInner = mo;                
                                ManagementBaseObject inputObject = moInner.GetMethodParameters("GetDeviceProperties");

                                //Execute the method and obtain the return values.
                                ManagementBaseObject outParams = moInner.InvokeMethod("GetDeviceProperties", inputObject, null);
                                if(outParams != null)
                                    foreach (ManagementBaseObject obj in outParams.Properties["deviceProperties"].Value as ManagementBaseObject[])
                                    {
                                        if (obj.Properties["Data"].Value.ToString().Contains("Mibedor"))
                                        {
                                            // A matching port name gets the Mibedor tag appended
                                            // once. The PortType.USB check below depends on that
                                            // tag.
                                            if(ports[index].Contains("Mibedor") == false)
                                                ports[index] = string.Format("{0} ({1})", ports[index], mibedorUSBID);
                            
                                            break;
                                        }
                                    }

                                // After the first port name found in a property value, the
                                // remaining names are skipped, whether or not the device is a
                                // Mibedor device.
                                break;
                            }
                        }             
                    }
                    catch { }
                }
            }

            for (int index = 0; index < ports.Length; index++)
            {
                if (ports[index].Contains(mibedorUSBID))
                    cList.Add(new PortDescription(ports[index], PortType.USB));
                else
                    cList.Add(new PortDescription(ports[index], PortType.Hardware));
            }

            //devices available via ethernet connections
            DiscoveryTelegrams telegs = Services.NetDiscovery.GetDiscoveries();
            if (telegs != null && telegs.Length > 0)
            {
                for (int index = 0; index < telegs.Length; index++)
                    cList.Add(new PortDescription(telegs[index].ToString(), PortType.Ethernet, telegs[index]));
            }

            return cList;
        }

        private static string _getPropertyValue(ManagementBaseObject entity, string propertyName)
        {
            foreach (PropertyData pd in entity.Properties)
            {
                // The property name is matched with Contains, so the first property whose name
                // includes the text wins.
                if (pd.Name.Contains(propertyName))
                    return pd.Value != null ? pd.Value.ToString() : string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Method retrieves a port object using the description of the serial port.
        /// </summary>
        /// <param name="name">Name with which to look up a port object (i.e. COM1, COMn, ...) and min. USB: optionally includes TCP/IP and HID port name.</param>
        /// <returns>The port object whose name equals the method's name parameter if found, otherwise NULL.</returns>
        public static PortDescription GetConnection(string name)
        {
            if (cList != null && !string.IsNullOrEmpty(name))
            {
                for (int index = 0; index < cList.Count; index++)
                    if (name == cList[index].ToString()) return cList[index];
            }

            return null;
        }

        /// <summary>
        /// Property indicates if a port is open (i.e. online) or not (i.e. offline). 
        /// </summary>
        public static bool PortIsOnline
        {
            get { return api != null; }
        }

        /// <summary>
        /// Method attempts to open the given port. If a previous connection exists that connection will automatically be closed first.
        /// </summary>
        /// <returns>A CommPortError result that indicates whether the method succeeded (i.e. CommPortError.NONE), or not.</returns>
        public static CommPortError PortOpen(PortDescription info, string options)
        {
            // The previous connection is always closed first, even when the arguments turn out to
            // be invalid.
            PortClose();

            if (info == null || string.IsNullOrEmpty(info.Name))
                return CommPortError.InvalidPort;

            if (string.IsNullOrEmpty(options))
                return CommPortError.InvalidParameter;

            if (info.PType == PortType.Ethernet)
                mainForm?.Invoke(updateCallback, CommProgressType.Message, 0, "Connecting");

            api = new OSIApplicationLayer(info, options);
            IPortManager pm = Communications.IO.IODeviceManager.GetDeviceManager(info, options);
            // On a failed open, api is set back to null so PortIsOnline reports offline. The port
            // info is still stored for PortReopen.
            if (api.Open(pm) == false)
            {
                api.Close();
                api = null;
            }

            portInfo = info;
            portOptions = options;
            mainForm?.Invoke(updateCallback, CommProgressType.Message, 0, null);
            mainForm?.Invoke(updateCallback, api != null ? CommProgressType.Opened : CommProgressType.Closed, 0, null);
            return api != null ? CommPortError.None : CommPortError.InvalidObject;
        }

        /// <summary>
        /// Closes the open port if exists. 
        /// </summary>
        public static void PortClose()
        {
            portInfo = null;
            portOptions = null;
            // Resetting initialRead makes the next queued job check the port again and raise
            // OnInvalidPortException if it is closed.
            initialRead = true;

            AbortAllPolls();
            if (api != null) api.Close();

            api = null;

            try
            {
                mainForm?.Invoke(updateCallback, CommProgressType.Closed, 0, null);
            }
            catch { }
        }

        /// <summary>
        /// Method re-opens the last open port (if exists) and related parameters.
        /// </summary>
        public static void PortReopen()
        {
            if(portInfo != null)
            {
                //reopen serial port using last set parameters
                PortDescription i = portInfo;
                string o = portOptions;
                PortClose();
                PortOpen(i, o);
            }
        }

        /// <summary>
        /// Read-only current port name.
        /// </summary>
        public static string PortCurrentName
        {
            get { return api != null ? api.ToString() : string.Empty; }
        }

        /// <summary>
        /// Method initializes the API which also starts a task queue monitoring thread that is used to prevent blocking the GUI thread.
        /// </summary>
        public static void Initialize(Form frm, CommOnProgressUpdate pCallback)
        {
            mainForm = frm;
            updateCallback = pCallback;    //callback that updates the GUI
            ScanConnections();                  //initialize the port list 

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
        /// Method sets the next read to try again just once even in the event the device does not change baud rte after first attempt.
        /// </summary>
        public static void SetSingleRetry()
        {
            isSingleRetry = true;
        }

        /// <summary>
        /// Method enqueues a job to see which device type is connected.
        /// </summary>
        public static void TestForDevice(CommOnDeviceFound callback)
        {
            //create task to read instrument id 
            _enqueueProject(new ioJob(callback));
        }

        /// <summary>
        /// Method registers application sections using associated command codes in the form of section data pointers. 
        /// </summary>
        /// <param name="iAppAsObject">The source app object associated with the data pointers.</param>
        /// <param name="key">Key object which associates the data (e.g. Section ID) with the associated command code used to read (or write) data to instrument memory.</param>
        /// <param name="state">Equals TRUE to turn on polling and FALSE otherwise.</param>
        public static void SetRegisteredPollState(object iAppAsObject, CommSharedDataRegistryKey key, bool state, CommOnReceiveSharedData callback)
        {
            IDeviceApplication iApp = iAppAsObject as IDeviceApplication;
            ioJob proj = null;

            lock (sharedPolls)
            {
                //look for a section that has already been registered
                for (int index = 0; index < sharedPolls.Count; index++ )
                {
                    // A registration is identified by the application together with the section code,
                    // so a second enable for the same pair is ignored.
                    if(sharedPolls[index].sd.IApp == iApp)
                    {
                        if(sharedPolls[index].sd.Key.SCode == key.SCode)
                        {
                            proj = sharedPolls[index];
                            break;
                        }
                    }
                }

                if(state)
                {
                    if (proj != null) return;

                    SharedDataRegistry sd = new SharedDataRegistry(iApp, key, callback);

                    if (sd.ISec != null)
                        sharedPolls.Add(new ioJob(iApp.Link, sd));
                }
                else if (proj != null)
                    sharedPolls.Remove(proj);
            }
        }

        /// <summary>
        /// Method registers a call back for sampled reads which queued so that only a new query is generated (for the next sample) after all previously queued sampled data is read.
        /// </summary>
        /// <param name="cb">A custom behavior that queries the device for sampled data, the parameter reference is the async data passed.</param>
        /// <param name="asyncObj">The object passed back to the query callback.</param>
        public static void RegisterSampleReader(CommOnSampleQuery cb, object asyncObj)
        {
            //register this so that sample-data reads call it after all pending sample reads execute for this section
            rxsQueryCb = cb;
            rxsQueryObj = asyncObj;
        }

        /// <summary>
        /// Method enqueues a read of a device section of data.
        /// </summary>
        /// <param name="iLink">The section of the device from where data is to be read from.</param>
        /// <param name="key">A 32-bit value that identifies the command code to use or data item to read from where.</param>
        /// <param name="count">The size of the buffer in bytes to be read.</param>
        /// <param name="callback">The method called by the api when the read is complete.</param>
        public static void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, count, 0, auxInfo);
            iocTask.TaskType = CommIOTaskType.SampleRead;
            ioJob job = new ioJob(iLink,  iocTask, asyncObject, callback);

            // Sample reads without a user message go through the singleton path, so repeated
            // identical requests are merged.
            if (!string.IsNullOrEmpty(pMsg))
                _enqueueProject(job);
            else
                _enqueueProjectSingleton(job);
        }

        public static void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback, object asyncObj)
        {
            pendingItems.SampleReadEnqueue(iLink, key, count, callback, asyncObj);
        }

        public static void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback)
        {
            pendingItems.SampleReadEnqueue(iLink, key, count, callback);
        }
        public static void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, count, 0, auxInfo);
            _enqueueProject(new ioJob(iLink, iocTask, asyncObject, callback));
        }
        public static void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, count, 0);
            _enqueueProject(new ioJob(iLink, iocTask, asyncObject, callback));
        }
        public static void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, count, 0);
            _enqueueProject(new ioJob(iLink, iocTask, null, callback));
        }

        /// <summary>
        /// Method enqueues a read of a device section whose execution is delayed by a group count expressed in 20Hz steps. This method is used to manage timed responses ...
        /// </summary>
        /// <param name="iLink">The device section from which to read.</param>
        /// <param name="key">A 32-bit value that identifies the command code to use or data item to read from where.</param>
        /// <param name="count">The size of the buffer in bytes to be read.</param>
        /// <param name="callback">The method called by the api when the read is complete.</param>
        /// <param name="delayTicks20Hz">The number of 20Hz ticks to wait before the read executes.</param>
        public static void ReadDelayed(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, int delayTicks20Hz)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, count, 0);
            ioJob job = new ioJob(iLink, iocTask, asyncObject, callback);
            // The delay counts 50 ms timer ticks, so for example 20 ticks is about one second
            // before the job can be dequeued.
            job.DelayCount = delayTicks20Hz;
            _enqueueProject(job);
        }

        /// <summary>
        /// Method enqueues a write action for a device section.
        /// </summary>
        /// <param name="iLink">The device whose section data is to be updated.</param>
        /// <param name="key">A 32-bit value that identifies the command code to use or data item to write to where.</param>
        /// <param name="stream">The stream of data to write.</param>
        /// <param name="callback">The method called by the api when the write is complete.</param>
        public static void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream, CommOnReceiveData callback)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, stream, 0);
            _enqueueProject(new ioJob(iLink, iocTask, null, callback));
        }

        public static void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream, CommOnReceiveData callback, object asyncObj)
        {
            CommIOTask iocTask = new CommIOTask(pMsg, key, stream, 0);
            _enqueueProject(new ioJob(iLink, iocTask, asyncObj, callback));
        }

        /// <summary>
        /// Method enqueues a list of read and/or write actions to perform for a device section. If any read or write fails, the remainder of the application list will not be executed.
        /// </summary>
        /// <param name="iLink">The device section to read and/or write from (to).</param>
        /// <param name="list">The application list.</param>
        /// <param name="callback">The method called by the api when the reads and/or writes are finished executing.</param>
        public static void Execute(IDeviceCommLink iLink, List<CommIOTask> list, object asyncObject, CommOnCompleteJob callback)
        {
            _enqueueProject(new ioJob(iLink, list, asyncObject, callback));
        }

        public static void Execute(IDeviceCommLink iLink, CommIOTask[] list, object asyncObject, CommOnCompleteJob callback)
        {
            _enqueueProject(new ioJob(iLink, list, asyncObject, callback));
        }

        /// <summary>
        /// Method removes all jobs from the queue matching the inquiry callback.
        /// </summary>
        /// <param name="callback">the callback used in a previously enqueued job.</param>
        public static void AbortAllPolls(CommOnReceiveData callback)
        {
            if (callback != null) pendingItems.RemoveAll(callback);
        }

        public static void AbortAllPolls(CommOnCompleteJob callback)
        {
            if (callback != null) pendingItems.RemoveAll(callback);
        }

        /// <summary>
        /// Method removes each and every enqueued job.
        /// </summary>
        public static void AbortAllPolls()
        {
            rxsQueryCb = null;
            rxsQueryObj = null;
            pendingItems.Clear();
        }

        /// <summary>
        /// Method kills the qeueu watcher and close current open port (see PortClose()). Place this method call in the Dispose() for the owner of this API. 
        /// </summary>
        public static void Dispose()
        {
            queueThread.Abort();
            timerThread.Abort();
            AbortAllPolls();
            PortClose();
            // doRun is cleared last. Both worker threads have already been aborted at this point.
            doRun = false;
        }

        #endregion

        #region private methods

        private static void _enqueueProjectSingleton(ioJob job)
        {
            if (job.Link != null || job.IsDeviceTest)
            {
                _testPortOpen();
                pendingItems.EnqueueSingleton(job);
            }
        }

        private static void _enqueueProject(ioJob job)
        {
            if (job.Link != null || job.IsDeviceTest)
            {
                _testPortOpen();
                pendingItems.Enqueue(job);
            }
        }

        private static void _testPortOpen()
        {
            // The port check runs only for the first job after a close or at start-up, so the user
            // is warned once and not on every job.
            if (initialRead)
            {
                //no queued actions have occurred.
                //this helps to notify the user prior to executing any action
                initialRead = false;
                if (api == null) OnInvalidPortException?.Invoke();
            }
        }

        private static void _timerThreadProc(object state)
        {
            uint clock = 0;

            while (doRun)
            {
                //this loop runs at approximately 20Hz
                Thread.Sleep(50);
                pendingItems.UpdateDelayCounts();

                // The clock counts 50 ms ticks, so the sample-query callback fires about every 100
                // ms. It fires only when no over-sampled read is pending, so a new query is raised
                // only after the previous sample set has been consumed.
                if (++clock >= 2)
                {
                    //distribute updated SO sampled data to registered listener after all pending sample reads execute
                    //call the parent registered sample data query callback (if possible)
                    if (rxsQueryCb != null && pendingItems.SampleReadPending == false) rxsQueryCb(rxsQueryObj);

                    clock = 0;
                }

                lock (sharedPolls)
                for (int index = 0; index < sharedPolls.Count; index++ )
                {
                    ioJob proj = sharedPolls[index];
                    // A shared section is polled once every 15 ticks, which is about 750 ms at 20
                    // Hz. The counter is reset before the job is queued, so the next poll always
                    // waits a full period.
                    if (++proj.sd.LastPollSkip < 15)
                        continue;

                    proj.sd.LastPollSkip = 0;

                    //update project parameters
                    proj[0].Stream.SetLength((long)(sharedPolls[index].sd.ISec.BitSize >> 3));

                    //queue the sample reader ...
                    pendingItems.EnqueueSingleton(proj);
                }
            }
        }

        private static void _queueThreadProc(object state)
        {
            while (doRun)
            {
                // While no port is open, every pending job is discarded without its callback being
                // called. The loop then checks again every 200 ms.
                if (api == null)
                {
                    pendingItems.Clear();
                    Thread.Sleep(200);
                    continue;
                }

                //queue dispatcher:
                //reads entire queue and executes each for connected port when exists
                pendingItems.SampleReadExecute();
                ioJob job = pendingItems.Dequeue();

                if (job != null)
                {
                    if (job.IsDeviceTest)
                        _testDeviceType(job);
                    else
                    {
                        // The result starts as Success and is replaced by the first failing task's
                        // code. The remaining tasks of that job are then skipped.
                        job.RspCode = api != null ? CommResponseCode.Success : CommResponseCode.InvalidPort;

                        if (api != null)
                        {
                            int jobSize = job.JobSize;
                            // Jobs over 10000 bytes on a SerialUSB port report half their size as
                            // the progress total, for example 12000 bytes gives a total of 6000.
                            // The per-packet updates still add the full byte count of each packet.
                            if (job.JobSize > 10000 && api.IOType == PortManagerType.SerialUSB)
                                jobSize /= 2;

                            //sic - this call has been demonstrated to disappear (or cause an unresponsive GUI) after hibernate or standby mode is activated
                            mainForm?.Invoke(updateCallback, CommProgressType.Initialize, jobSize, null);
                            for (int index = 0; index < job.Length; index++)
                            {
                                mainForm?.Invoke(updateCallback, CommProgressType.Message, 0, job[index].UserMessage);

                                //execute each job
                                CommResponseCode rsp = job[index].TaskType == CommIOTaskType.Write ? _executeWrite(job.Link, job[index]) : _executeRead(job.Link, job[index]);
                                if (rsp != CommResponseCode.Success)
                                {
                                    job.RspCode = rsp;
                                    break;
                                }

                                //allow for queued writes to be processed ...
                                pendingItems.SampleReadExecute();
                            }
                        }

                        // The 10 ms pause comes before the progress message is cleared and the
                        // callback is called.
                        Thread.Sleep(10);
                        mainForm?.Invoke(updateCallback, CommProgressType.Message, 0, null);
                    }

                    // The callback runs for every dequeued job, including device tests and failed
                    // jobs, so each caller always gets a reply.
                    job.ExecuteCallback(mainForm);
                }

                //allow others to do work
                Thread.Sleep(100);
            }
        }

        private static void _resetStreams()
        {
            _streamRx.SetLength(0);
            _streamTx.SetLength(0);
        }

        private static void _testDeviceType(ioJob proj)
        {
            IDeviceCommLink iLink = null;

            if (api != null && api.IsOpen)
                try
                {
                    //do a quick read (can possibly find a legacy class-D device)
                    api.Write(Mibedor.Devices.Hardware.ClassE.Service.GetOSQuery(globalAddress));
                    // Replies of 8 bytes or fewer are treated as no device, and iLink stays null.
                    // Bytes from offset 8 are read as the identifier string.
                    if (api.Read(_streamRx) == CommResponseCode.Success && _streamRx.Length > 8)
                    {
                        //use default instrument identification length
                        _streamRx.Seek(8, SeekOrigin.Begin);
                        string kid = Miscellaneous.StreamToString(_streamRx);

                        if (Mibedor.Devices.Hardware.ClassC.Service.IsValidKernelID(kid))
                        {
                            //found OS instrument identifier string ...
                            iLink = Mibedor.Devices.Hardware.ClassC.Service.GetDeviceLink(kid);
                        }
                        else if (Mibedor.Devices.Hardware.ClassD.Service.IsValidKernelID(kid))
                        {
                            //found OS instrument identifier string ...
                            iLink = Mibedor.Devices.Hardware.ClassD.Service.GetDeviceLink(kid);
                        }
                        else
                        {
                            //look for an OSXn (F-class) - they have a slightly different header
                            _streamRx.Seek(9, SeekOrigin.Begin);
                            kid = Miscellaneous.StreamToString(_streamRx);
                            if (Mibedor.Devices.Hardware.ClassF.Service.IsValidKernelID(kid))
                            {   
                                //found OS instrument identifier string ...
                                iLink = Mibedor.Devices.Hardware.ClassF.Service.TryGetDeviceLink(kid);
                            }
                            else if (Mibedor.Devices.Hardware.ClassE.Service.IsValidKernelID(kid))
                            {
                                //found OS instrument identifier string ...
                                iLink = Mibedor.Devices.Hardware.ClassE.Service.TryGetDeviceLink(kid);
                            }
                            // for test of ARM 
                            else if (kid == "Mibedor ARM OSX2 Version 1.0.0 <60x004>")
                            {
                                Stream stream = new MemoryStream();
                                stream.WriteByte(globalAddress);
                                stream.WriteByte( (byte)0x0a);
                                uint m_Key = 0xbc000000;
                                m_Key |= 0x00c00000;
                                m_Key |= 0x00000800;

                                stream.WriteByte((byte)(m_Key >> 24));
                                stream.WriteByte((byte)(m_Key >> 16));
                                stream.WriteByte((byte)(m_Key >> 8));
                                stream.WriteByte((byte)m_Key);
                                stream.WriteByte((byte)0x00);
                                stream.WriteByte((byte)0x00);

                                api.Write(stream);

                                if (api.Read(_streamRx) == CommResponseCode.Success && _streamRx.Length > 8)
                                {

                                }

                            }   
                        }
                    }
                }
                catch(Exception e)
                {
                    Program.PostException(e, true);
                    iLink = null;
                }

            // The device callback receives null when no port is open, when nothing matched or when
            // an exception occurred.
            proj.SetDeviceResponse(iLink);
        }

        private static CommResponseCode _executeRead(IDeviceCommLink link, CommIOTask task)
        {
            // E- and F-class devices use a separate read path with aux data, decompression and a
            // larger size limit.
            if (link.Class == Mibedor.Devices.DeviceClass.ClassE || link.Class == Mibedor.Devices.DeviceClass.ClassF)
                return _executeReadE(link, task);

            uint key = task.Key;
            uint bcount = (uint)task.Stream.Length;
            int errCount = 0;
            object[] objects = { CommProgressType.Update, 0, null };

            // One read is capped at 8000 bytes, which keeps it within the 10000-byte rxScoop
            // buffer plus overhead.
            if (bcount > 8000)
            {
                bcount = 8000;
            }                

            task.Stream.SetLength(0);
            try
            {
                while (bcount != 0)
                {
                    _resetStreams();
                    // Each request asks for at most MaxPacketSize bytes. The key advances by the
                    // byte count, so it also serves as a byte address into device memory.
                    ushort count = (ushort)((bcount > link.MaxPacketSize) ? link.MaxPacketSize : bcount);

                    //insert request header (i.e. initialize API write stream)
                    try
                    { link.InitializeForRead(_streamTx, globalAddress, key, count); }
                    catch (Exception e)
                    {
                        Program.PostException(e, true);
                        return CommResponseCode.InvalidObject;
                    }

                    //send query and wait for reply ...
                    api.Write(_streamTx);
                    CommResponseCode response = api.Read(_streamRx);
                    bool okToWriteData = false;

                    // check IDs respnse and key of remote side
                    if (response == CommResponseCode.Success && !(_streamRx.Length < link.OverheadSize))    //keed overhead single header, but dont allow echo-er
                    {
                        if (_hasResponseError(_streamRx))
                            return CommResponseCode.ErrorFunction;

                        okToWriteData= link.VerifyReadData(_streamRx, globalAddress, key, count);
                    }

                    //response may contain sampled data
                    if (okToWriteData)
                    {
                        int dataCount = (int)_streamRx.Length - link.OverheadSize;
                        errCount = 0;
                        _streamRx.Seek(link.OverheadSize, SeekOrigin.Begin);

                        // The payload is copied through rxScoop. A single reply larger than
                        // rxScoop would overflow it.
                        if (dataCount > 0)
                        {
                            _streamRx.Read(rxScoop, 0, dataCount);
                            task.Stream.Write(rxScoop, 0, dataCount);
                        }

                        //update data items buffer size
                        bcount -= count;
                        key += count;
                        objects[1] = (int)count;
                        mainForm?.Invoke(updateCallback, objects);

                        // A sample read stops after its first successful packet, even if more
                        // bytes were requested.
                        if (task.TaskType == CommIOTaskType.SampleRead)
                            break;
                    }
                    else if (++errCount > 1)
                    {
                        return CommResponseCode.NoResponse;
                    }
                }

                task.Stream.Seek(0, SeekOrigin.Begin);
                return CommResponseCode.Success;
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
                task.Stream.SetLength(0);
                return CommResponseCode.NoResponse;
            }
        }

        private static CommResponseCode _executeReadE(IDeviceCommLink link, CommIOTask task)
        {
            uint key = task.Key;
            // When the caller's stream is empty, the task's own Length gives the byte count. The
            // count is then capped at 0xffff so it fits the ushort packet arithmetic.
            uint bcount = (uint)(task.Stream.Length > 0 ? task.Stream.Length : task.Length);
            int errCount = 0;

            if (bcount > 0xffff)
                bcount = 0xffff;                      //SAME AS legacy API_MAX_DATA_PACKET_SIZE

            ushort maxPacketSize = (ushort)link.MaxPacketSize;
            object[] objects = { CommProgressType.Update, 0, null };

            task.Stream.SetLength(0);
            try
            {
                while (bcount != 0)
                {
                    _resetStreams();

                    ushort count = (ushort)((bcount > maxPacketSize) ? maxPacketSize : bcount);

                    //insert request header (i.e. initialize API write stream)
                    try
                    { link.InitializeForRead(_streamTx, globalAddress, key, count); }
                    catch (Exception e)
                    {
                        Program.PostException(e, true);
                        return CommResponseCode.InvalidObject;
                    }

                    //add an aux. write buffer if required
                    if (task.AuxStream != null)
                    {
                        // The aux stream is rewound and appended after the request header on every
                        // packet, so each request carries the same extra bytes.
                        task.AuxStream.Seek(0L, SeekOrigin.Begin);
                        for (int i = 0; i < task.AuxStream.Length; i++)
                            _streamTx.WriteByte((byte)task.AuxStream.ReadByte());
                    }

                    //send query and wait for reply ...
                    CommResponseCode response;
                    try
                    {
                        if (task.TaskType == CommIOTaskType.SampleRead)
                        {
                            api.Write(_streamTx);
                            response = api.Read(_streamRx);
                        }
                        else
                        {
                            api.Write(_streamTx);
                            // The expected reply length is the packet count plus 8 header bytes,
                            // for example 64 data bytes expects 72.
                            response = api.Read(_streamRx, count + 8);
                            // isSingleRetry is used once and cleared here. It allows up to 5
                            // further reads of the same reply without sending the request again.
                            if (response != CommResponseCode.Success && isSingleRetry)     //there may be a mismatch in baud rate particularly when sensor sends aux data back to mainunit the corresponding mfc
                            {
                                isSingleRetry = false;
                                for (errCount = 0; errCount < 5; errCount++)
                                {
                                    response = api.Read(_streamRx, count + 8);
                                    if (response == CommResponseCode.Success)
                                        break;
                                }

                            }
                        }                        
                    }
                    catch
                    {
                        return CommResponseCode.InvalidPort;
                    }

                    //a reply without the expected packet id is skipped by reading the next one
                    if (response == CommResponseCode.Success && !(_streamRx.Length < link.OverheadSize))
                    {
                        // Byte 8 holds the packet id. On a mismatch, one more reply is read, and
                        // that reply is not checked again.
                        _streamRx.Seek(8, SeekOrigin.Begin);
                        if (_streamRx.ReadByte() != link.PacketID)
                            response = api.Read(_streamRx);
                    }

                    if (response == CommResponseCode.Success && !(_streamRx.Length < link.OverheadSize))        //keed overhead single header, but dont allow echo-er (i.e. foo request)
                    {
                        if (_hasResponseError(_streamRx))
                            return CommResponseCode.ErrorFunction;

                        //response contains data
                        bool compressed = link.HasCompressedData(_streamRx);
                        // Progress and the remaining count use the decompressed size, so one
                        // packet can cover more than the bytes requested.
                        int dataCount = (int)_streamRx.Length - link.OverheadSize;
                        errCount = 0;
                        _streamRx.Seek(link.OverheadSize, SeekOrigin.Begin);

                        if (dataCount > 0)
                        {
                            _streamRx.Read(rxScoop, 0, dataCount);
                            if(compressed)
                                dataCount = link.Decompress(rxScoop, (ushort)dataCount);

                            task.Stream.Write(rxScoop, 0, dataCount);
                        }

                        //update data items buffer size
                        if (dataCount > bcount)
                            bcount = 0;
                        else
                            if (dataCount > 0)
                                bcount -= (uint)dataCount;
                            else
                                bcount = 0;

                        key += (uint)dataCount;
                        objects[1] = dataCount;
                        mainForm?.Invoke(updateCallback, objects);
                    }
                    else
                    {
                        //test for no response error only - port error is fatal
                        if (response == CommResponseCode.InvalidPort)
                            return response;

                        if (++errCount > 2)
                        {
                            return CommResponseCode.NoResponse;
                        }
                    }

                    //finished if sample read
                    if (task.TaskType == CommIOTaskType.SampleRead)
                    {
                        task.Stream.Seek(0, SeekOrigin.Begin);
                        return errCount > 0 ? CommResponseCode.NoResponse : CommResponseCode.Success;
                    }
                }

                task.Stream.Seek(0, SeekOrigin.Begin);
                return CommResponseCode.Success;
            }
            catch (Exception)
            {
                task.Stream.SetLength(0);
                return CommResponseCode.NoResponse;
            }
        }

        private static CommResponseCode _executeWrite(IDeviceCommLink link, CommIOTask task)
        {
            int errCount = 0;
            uint key = task.Key;
            uint bcount = (uint)task.Stream.Length;

            object[] objects = { CommProgressType.Update, 0, null };
            task.Stream.Seek(0L, SeekOrigin.Begin);
            try
            {
                // Writes above 20000 bytes throw inside the try block, so the exception is
                // posted and turned into a response code.
                if (bcount > 20000)
                    throw new SystemException("Stream Error");

                while (bcount != 0)
                {
                    _resetStreams();

                    ushort count = (ushort)((bcount > link.MaxPacketSize) ? link.MaxPacketSize : bcount);
                    ushort size = count;

                    //insert request header (i.e. initialize API write stream)
                    task.Stream.Read(txScoop, 0, count);
                    try
                    {
                        ushort midpId = 0;
                        size = link.Compress(txScoop, count, out midpId);
                        // Compress returning 0 means the data is sent uncompressed. The header's
                        // compressed flag is set only when the size changed.
                        if (size == 0) size = count;

                        link.InitializeForWrite(_streamTx, globalAddress, key, size, size != count);
                    }
                    catch (Exception e)
                    {
                        Program.PostException(e, true);
                        return CommResponseCode.InvalidObject;
                    }
                    
                    _streamTx.Write(txScoop, 0, size);

                    //write to port controller and wait for reply ...
                    api.Write(_streamTx);
                    CommResponseCode error = api.Read(_streamRx);

                    if (error == CommResponseCode.InvalidPort)
                        return error;

                    if (error == CommResponseCode.Success)
                    {
                        if (_hasResponseError(_streamRx))
                            return CommResponseCode.ErrorFunction;

                        //update buffer size
                        bcount -= count;
                        key += count;
                        objects[1] = (int)count;
                        mainForm?.Invoke(updateCallback, objects);
                    }
                    else if (isSingleRetry)
                    {
                        isSingleRetry = false;
                        error = api.Read(_streamRx);
                        if (error == CommResponseCode.Success)
                        {
                            if (_hasResponseError(_streamRx))
                                return CommResponseCode.ErrorFunction;

                            //update buffer size
                            bcount -= count;
                            key += count;
                            objects[1] = (int)count;
                            mainForm?.Invoke(updateCallback, objects);
                        }
                        else
                            return CommResponseCode.NoResponse;
                    }
                    else
                    {
                        if (++errCount > 2)
                        {
                            return CommResponseCode.NoResponse;
                        }
                        else
                            task.Stream.Seek(-count, SeekOrigin.Current);
                    }
                }

                return CommResponseCode.Success;
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
                return CommResponseCode.NoResponse;
            }
        }

        private static bool _hasResponseError(Stream rspStream)
        {
            // Byte 1 of the reply carries the error flag in its high bit. The stream is left
            // positioned after that byte.
            rspStream.Seek(1, SeekOrigin.Begin);
            return (rspStream.ReadByte() & 0x80) == 0x80;
        }

        #endregion

        //all jobs are member to a parent list (see below)
        private class ioJob
        {
            private CommOnCompleteJob callbackJob = null;
            private CommOnReceiveData callbackPoll = null;
            private CommOnDeviceFound callbackDev = null;
            private CommIOTask[] jobs;
            private object asynchObj = null;

            internal SharedDataRegistry sd = null;

            public int DelayCount = 0;
            public CommResponseCode RspCode = CommResponseCode.Unknown;
            public IDeviceCommLink Link;
            public int JobSize;

            public CommIOTask this[int index]
            {
                get { return jobs[index]; }
            }
            public int Length
            {
                get { return jobs.Length; }
            }
            public bool IsDeviceTest
            {
                get { return callbackDev != null; }
            }

            public ioJob(CommOnDeviceFound call)
            {
                callbackDev = call;
            }

            public ioJob(IDeviceCommLink link, CommIOTask item, object async, CommOnReceiveData call)
            {
                Link = link;
                jobs = new CommIOTask[1] { item };
                asynchObj = async;
                callbackPoll = call;
                JobSize = 0;
            }

            public ioJob(IDeviceCommLink link, List<CommIOTask> list, object async, CommOnCompleteJob call)
            {
                Link = link;
                jobs = list.ToArray();
                asynchObj = async;
                callbackJob = call;
                JobSize = _getJobSize(jobs);
            }

            public ioJob(IDeviceCommLink link, CommIOTask[] list, object async, CommOnCompleteJob call)
            {
                Link = link;
                jobs = list;
                asynchObj = async;
                callbackJob = call;
                JobSize = _getJobSize(jobs);
            }

            public ioJob(IDeviceCommLink link, SharedDataRegistry reg)          //2 args
            {
                Link = link;
                jobs = new CommIOTask[1];
                jobs[0] = reg.Key.Task;
                asynchObj = null;
                sd = reg;
            }

            //Added support for testing a user application registering multiple events 
            public bool IsEqual(ioJob proj)
            {
                // Two different jobs count as equal only when both of their callbacks match,
                // including when both are null, as with shared polls. Their task lists must also
                // match by type and key.
                if (this != proj)
                    if (this.callbackJob != proj.callbackJob ||
                           this.callbackPoll != proj.callbackPoll)
                        return false;

                if (jobs != null)
                {
                    if (jobs.Length != proj.jobs.Length) return false;
                    for (int index = 0; index < jobs.Length; index++)
                        if (jobs[index].IsEqual(proj.jobs[index].TaskType, proj.jobs[index].Key) == false)
                            return false;

                    return true;
                }

                // Device-test jobs have no task array, so they never compare equal and are never
                // merged.
                return false;
            }

            public bool IsEqual(CommOnCompleteJob cb)
            {
                return callbackJob == cb;
            }

            public bool IsEqual(CommOnReceiveData cb)
            {
                return callbackPoll == cb;
            }

            public void ExecuteCallback(Form form)
            {
                try
                {
                    //in the case of calling an ISec register cb, exec the same way as polling
                    if (callbackDev != null)
                    {
                        //invoke a device checking method
                        form.Invoke(callbackDev, (IDeviceCommLink)asynchObj);
                    }  
                    else
                    {
                        //reset current data items
                        for (int index = 0; index < jobs.Length; index++)
                            jobs[index].Stream.Seek(0, SeekOrigin.Begin);

                        if (callbackJob != null)
                        {
                            //get read-data items
                            CommStreamInfo[] tasks = new CommStreamInfo[jobs.Length];
                            for (int index = 0; index < tasks.Length; index++)
                            {
                                tasks[index].Link = Link;
                                tasks[index].Code = jobs[index].Code;
                                tasks[index].Stream = jobs[index].Stream;
                                tasks[index].DataItem = jobs[index].DataItem;
                            }

                            //invoke callback
                            form.Invoke(callbackJob, RspCode, tasks, asynchObj);
                        }
                        else if (callbackPoll != null)
                            form.Invoke(callbackPoll, RspCode, jobs[0].Stream, asynchObj);
                        else if (sd!= null && RspCode == CommResponseCode.Success)
                        {
                            //update registered section using current application
                            sd.ISec.App.BeginUpdate();
                            sd.ISec.Read(jobs[0].Stream);
                            sd.ISec.App.CancelUpdates();

                            //callback to update main
                            form.Invoke(sd.Listener, sd.ISec);
                        }
                    }
                }
                catch (Exception e)
                {
                    Program.PostException(e, true);
                }
            }

            public void SetDeviceResponse(IDeviceCommLink iLink)
            {
                this.asynchObj = iLink;
            }

            private static int _getJobSize(CommIOTask[] tasks)
            {
                //check all tasks are less than protocol maximum
                //we do this through the stream, the buffer length is individual
                int size = 0;
                for (int index = 0; index < tasks.Length; index++)
                {
                    // Each task stream is pre-sized to the task length, and the read paths use
                    // this as the byte count to fetch.
                    tasks[index].Stream.SetLength(tasks[index].Length);
                    size += (int)tasks[index].Stream.Length;
                }           

                return size;
            }
        }

        private class SharedDataRegistry
        {
            public IDeviceApplication IApp;
            public CommOnReceiveSharedData Listener;
            public CommSharedDataRegistryKey Key;
            public IDeviceSection ISec;
            public int LastPollSkip = 0;

            internal SharedDataRegistry(IDeviceApplication pIApp, CommSharedDataRegistryKey key, CommOnReceiveSharedData callback)
            {
                IApp = pIApp;
                Listener = callback;
                Key = key;

                try
                {
                    ISec = pIApp[key.SCode];
                }
                catch (Exception e)
                {
                    Program.PostException(e, true);
                    ISec = null;
                }
            }
        }

        private class ioJobQueue
        {
            private object lockObj = new object();  
            private List<ioJob> items = new List<ioJob>();

            //A single job may need to have many callbacks
            private CommOnSamplesReceived sampleReadCallback = null;
            private CommIOTask sampleReadJob;
            private IDeviceCommLink sampleReadLink = null;
            private object sampleReadAsyncObj;

            private void _sampleReadCancel()
            {
                sampleReadLink = null;
                sampleReadCallback = null;
            }

            public bool SampleReadPending
            {
                get { return sampleReadLink != null; }
            }

            public void SampleReadExecute()
            {
                IDeviceCommLink link;
                CommIOTask job;
                CommOnSamplesReceived callback;
                object asyncObj;
                lock (lockObj)
                {
                    link = sampleReadLink;
                    job = sampleReadJob;
                    callback = sampleReadCallback;
                    asyncObj = sampleReadAsyncObj;
                }
                if (link != null)
                {      
                    CommResponseCode rsp = CommAPI._executeRead(link, job);
                    try
                    {
                        // The sample callback is invoked outside the lock, so queue calls made
                        // from the UI thread inside the callback do not deadlock on lockObj.
                        mainForm.Invoke(callback, rsp, job.Stream,  job.Key, asyncObj);
                    }
                    catch (Exception e)
                    {
                        Program.PostException(e, true);
                    }

                    lock (lockObj)
                    {
                        sampleReadCallback = null;
                        sampleReadLink = null;
                    }
                }
            }

            public void SampleReadEnqueue(IDeviceCommLink link, uint key, ushort count, CommOnSamplesReceived callback, object asyncObject, Stream auxInfo)
            {
                //A single job may need to have many callbacks
                if (sampleReadLink == null)     //can only read one over-sampled data set at a time
                    lock (lockObj)
                    {
                        sampleReadJob = new CommIOTask(key, count, 0, auxInfo);
                        sampleReadJob.TaskType = CommIOTaskType.SampleRead;

                        sampleReadCallback = callback;
                        sampleReadLink = link;
                        sampleReadAsyncObj = asyncObject;
                    }
            }
            public void SampleReadEnqueue(IDeviceCommLink link, uint key, ushort count, CommOnSamplesReceived callback, object asyncObject)
            {
                //A single job may need to have many callbacks
                if (sampleReadLink == null)     //can only read one over-sampled data set at a time
                    lock (lockObj)
                    {
                        sampleReadJob = new CommIOTask(key, count, 0);
                        sampleReadJob.TaskType = CommIOTaskType.SampleRead;

                        sampleReadCallback = callback;
                        sampleReadLink = link;
                        sampleReadAsyncObj = asyncObject;
                    }
            }
            public void SampleReadEnqueue(IDeviceCommLink link, uint key, ushort count, CommOnSamplesReceived callback)
            {
                //A single job may need to have many callbacks
                if (sampleReadLink == null)     //can only read one over-sampled data set at a time
                    lock (lockObj)
                    {
                        sampleReadJob = new CommIOTask(key, count, 0);
                        sampleReadJob.TaskType = CommIOTaskType.SampleRead;

                        sampleReadCallback = callback;
                        sampleReadLink = link;
                    }
            }

            public void EnqueueSingleton(ioJob project)
            {
                lock (lockObj)
                {
                    //do not enqueue existing projects as defined by their call back calls parameters ... 
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].IsEqual(project))
                            return;

                    //note: place a device type job at the top of the queue (so that polling does not interfer
                    if (project.IsDeviceTest) items.Insert(0, project);
                    else items.Add(project);
                }
            }

            public void Enqueue(ioJob project)
            {
                if (project != null)
                {
                    lock (lockObj)
                    {
                        //note: place a device type job at the top of the queue (so that polling does not interfer
                        if (project.IsDeviceTest) items.Insert(0, project);
                        else items.Add(project);
                    }
                }
            }

            public ioJob Dequeue()
            {
                ioJob proj = null;

                lock (lockObj)
                {
                    //read the first item without a delay counter active
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].DelayCount <= 0)
                        {
                            proj = items[index];
                            items.RemoveAt(index);
                            break;
                        }

                    return proj;
                }
            }

            public void UpdateDelayCounts()
            {
                lock (lockObj)
                {
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].DelayCount > 0)
                            items[index].DelayCount--;
                }
            }

            public void RemoveAll(CommOnCompleteJob pCallback)
            {
                lock (lockObj)
                {
                    for (int index = 0; index < items.Count; index++)
                        if (items[index].IsEqual(pCallback))
                        {
                            items.RemoveAt(index);      //move to next position in list where another job may exist
                            // The index steps back after RemoveAt so the element that moves into
                            // this slot is also checked.
                            index--;
                            continue;
                        }
                }
            }

            public void RemoveAll(CommOnReceiveData pCallback)
            {
                lock (lockObj)
                {
                    // Removing by a receive callback also cancels any pending over-sampled read,
                    // whatever callback that read uses.
                    _sampleReadCancel();

                    for (int index = 0; index < items.Count; index++)
                        if (items[index].IsEqual(pCallback))
                        {
                            items.RemoveAt(index);
                            index--;
                            continue;
                        }
                }
            }

            public void Clear()
            {
                lock (lockObj)
                {
                    _sampleReadCancel();
                    items.Clear();
                }
            }
        }
    }
}
