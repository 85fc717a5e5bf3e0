/*
 * Sends and receives whole messages over a port picked from a PortDescription: OSIApplicationLayer
 * forwards Output and Input to a LayerPresentation and reaches the port session through its Layer5
 * member, while LayerSession checks the stream and open state and turns device read and write
 * counts into ResponseCodes. The timing settings, the AutoProfile switch and one stopwatch are
 * static, so every session shares them. Open must succeed before Output or Input can return
 * Success. Link-state changes reach the UI only after SetImageCallback has registered a form and a
 * callback. On a CRC error or a run of successes, Input can retune the static byte gap and resend
 * the last poll.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.Communications.Layers
{
    /// <summary>
    /// Creates its device manager lazily in Open and drops it in Close, so each Open after a Close
    /// builds a new one from the stored description and options.
    /// </summary>
    class LayerSession : IDisposable
    {
        #region Members
        private PortDescription info = null;
        private string portOptions = null;
        private IO.IDeviceManager port = null;

        #endregion

        #region Properties

        public string PortName
        {
            get { return info != null ? info.ToString() : string.Empty; }
        }

        public string PortOptions
        {
            get { return portOptions; }
        }

        /// <summary>
        /// Static, so one value applies to all sessions; WaitForRxBytes uses it as the wait for the
        /// first byte.
        /// </summary>
        public static uint ByteArrivalTimeOut
        {
            get { return LayerSession.byteArrivalTmout; }
            set { LayerSession.byteArrivalTmout = value; }
        }

        /// <summary>
        /// Static; WaitForRxBytes ends a reception once the buffered count has stayed unchanged for
        /// this many milliseconds, and OSIApplicationLayer.Input can change it at run time.
        /// </summary>
        public static uint ByteArrivalGap
        {
            get { return LayerSession.byteArrivalGap; }
            set { LayerSession.byteArrivalGap = value; }
        }

        public static bool AutoProfile
        {
            get { return LayerSession.autoProfile; }
            set { LayerSession.autoProfile = value; }
        }

        public IO.DeviceManagerType IOType
        {
            get { return port != null ? port.DType : IO.DeviceManagerType.Invalid; }
        }

        #endregion

        #region Constructor

        public LayerSession(PortDescription pInfo, string options)
        {
            info = pInfo;
            portOptions = options;
            port = null;
        }

        #endregion

        #region Transmit/Receive

        /// <summary>
        /// A null or empty stream is rejected with InvalidObject before the open check; a write
        /// count below 1 is reported as InvalidPort.
        /// </summary>
        public OSIApplicationLayer.ResponseCode Output(MemoryStream stream)
        {
            OSIApplicationLayer.ResponseCode retCode = OSIApplicationLayer.ResponseCode.Success;

            if (stream == null || stream.Length < 1) // if no data stream
                retCode = OSIApplicationLayer.ResponseCode.InvalidObject;
            else if (!IsOpen) // if port not open
                retCode = OSIApplicationLayer.ResponseCode.InvalidPort;
            else
            {
                // Rewinding makes the whole buffer go out, whatever position the caller left it
                // at.
                stream.Seek(0, SeekOrigin.Begin);

                // managed write
                if (port.Write(stream) < 1)
                    retCode = OSIApplicationLayer.ResponseCode.InvalidPort; // write failed
            }

            return retCode;
        }

        public OSIApplicationLayer.ResponseCode Input(MemoryStream stream)
        {
            OSIApplicationLayer.ResponseCode retCode = OSIApplicationLayer.ResponseCode.Success;

            if (stream == null) // if no data stream
                retCode = OSIApplicationLayer.ResponseCode.InvalidObject;
            else if (!IsOpen) // if port not open
                retCode = OSIApplicationLayer.ResponseCode.InvalidPort;
            else
            {
                // Truncating first leaves only this read's bytes in the stream; on NoResponse the
                // stream is empty.
                stream.SetLength(0);

                // managed read
                if (port.Read(stream) < 1)
                    retCode = OSIApplicationLayer.ResponseCode.NoResponse; // zero-indicates expired time-out
                
            }
            return retCode;
        }

        /// <summary>
        /// Same checks as Input(stream), but the byte count is passed on to the device read.
        /// </summary>
        public OSIApplicationLayer.ResponseCode Input(MemoryStream stream, int count)
        {
            OSIApplicationLayer.ResponseCode retCode = OSIApplicationLayer.ResponseCode.Success;
            
            if (stream == null) // if no data stream
                retCode = OSIApplicationLayer.ResponseCode.InvalidObject;
            else if (!IsOpen) // if port not open
                retCode = OSIApplicationLayer.ResponseCode.InvalidPort;
            else
            {
                stream.SetLength(0);

                // managed read
                if (port.Read(stream, count) < 1)
                    retCode = OSIApplicationLayer.ResponseCode.NoResponse; // zero-indicates expired time-out
            }
            return retCode;
        }

        /// <summary>
        /// Polls about every millisecond until count bytes are buffered or a fixed 2500 ms passes;
        /// byteArrivalTmout is not used here. It returns the current BytesToRead, which after a
        /// timeout can be less than count. rx only marks that Receive was already reported, so the
        /// state is set once.
        /// </summary>
        internal static int WaitForRxByteCount(int count, IO.IDeviceManager dev)
        {
            int rx = 0;

            rxStopWatch.Reset();
            rxStopWatch.Start();

            while (dev.BytesToRead < count)
            {
                if (dev.BytesToRead > 0 && rx == 0) // if transfer start detected
                {
                    OSIApplicationLayer.SetLinkState(OSIApplicationLayer.LinkState.Receive);
                    rx = dev.BytesToRead;
                }

                // Pumps Windows messages so forms keep updating during the busy wait.
                Application.DoEvents();

                System.Threading.Thread.Sleep(1);

                if (rxStopWatch.ElapsedMilliseconds >= 2500)
                    break; // return error

            } // while wait for RX

            OSIApplicationLayer.SetLinkState(OSIApplicationLayer.LinkState.Idle);
            Application.DoEvents();

            return dev.BytesToRead;
        }

        /// <summary>
        /// Runs in two phases: it waits up to byteArrivalTmout for any byte, then waits until the
        /// count stops changing for byteArrivalGap ms. With a 40 ms gap and bytes every 10 ms, each
        /// change restarts the stopwatch, so the loop ends 40 ms after the last byte. A timeout
        /// returns 0 without changing the link state.
        /// </summary>
        internal static int WaitForRxBytes(int maxCharacters, IO.IDeviceManager dev)
        {
            int retCount = 0;

            rxStopWatch.Reset();
            rxStopWatch.Start();

            do {
                // check for RX starting
                retCount = dev.BytesToRead;
                if (retCount < 1)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }
            } while (rxStopWatch.ElapsedMilliseconds < LayerSession.byteArrivalTmout && retCount == 0);

            if (retCount > 0)
            {
                OSIApplicationLayer.SetLinkState(OSIApplicationLayer.LinkState.Receive);
                
                Application.DoEvents();

                int lastCount = retCount;

                rxStopWatch.Reset();
                rxStopWatch.Start();

                do
                {
                    System.Threading.Thread.Sleep(1);

                    retCount = dev.BytesToRead;

                    if (retCount != lastCount)
                    {
                        rxStopWatch.Reset();
                        rxStopWatch.Start();
                    }

                    lastCount = retCount;

                } while (rxStopWatch.ElapsedMilliseconds < LayerSession.byteArrivalGap);

                OSIApplicationLayer.SetLinkState(OSIApplicationLayer.LinkState.Idle);

                Application.DoEvents();


                // Only the reported count is clamped; extra bytes stay buffered in the device.
                if (retCount > maxCharacters)
                    retCount = maxCharacters;
            } // if count > 0

            rxStopWatch.Stop();

            return retCount;
        } // WaitForRxBytes method



        #endregion

        #region Session

        /// <summary>
        /// Returns false if GetDeviceManager returned null, because IsOpen is then false.
        /// </summary>
        public bool Open()
        {
            if (port == null)
                port = GetDeviceManager(info, portOptions);

            if (port != null)
                port.Open();

            return this.IsOpen;
        }

        public void Close()
        {
            if (port != null)
                port.Close();

            // Dropping the manager makes the next Open create a new one.
            port = null;
        }


        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }

        #endregion

        #region Static Methods and Members

        private static uint byteArrivalTmout = 2500; // 2.5 second port read timeout / unread character gap
        private static uint byteArrivalGap = 40; // 40 mSec -gap between successive characters (server slow)
        private static bool autoProfile = false;
        private static System.Diagnostics.Stopwatch rxStopWatch = new System.Diagnostics.Stopwatch();

        public bool IsOpen
        {
            get { return port != null ? port.IsOpen : false; }
        }

        /// <summary>
        /// Hardware, USB and Other ports map to Serial. Ethernet needs a discovery record in Tag
        /// and uses its assigned IP address. Any other case, or an exception from a constructor
        /// (posted through Program.PostException), gives null.
        /// </summary>
        private static IO.IDeviceManager GetDeviceManager(PortDescription info, string options)
        {
            
            try
            {
                switch (info.PType)
                {
                    case PortType.Hardware:
                    case PortType.USB:
                    case PortType.Other:

                        return new IO.Serial(info.Name, options);

                    case PortType.BlueTooth:

                        return new IO.Bluetooth(info.Name, options);

                    case PortType.Ethernet:

                        if (info.Tag is Network.DiscoveryTelegrams.Record)
                        {
                            Network.DiscoveryTelegrams.Record r = info.Tag as Network.DiscoveryTelegrams.Record;

                            return new IO.Ethernet(r.AssignedIPAddress, options);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
            }

            return null;
        }
        #endregion
    }

    class OSIApplicationLayer : IDisposable
    {
        #region Public Definitions and Methods

        public enum ResponseCode
        {
            Unknown = 0x00,
            Success = 0x01,
            CRCError = 0x02,
            NoResponse = 0x03,
            ErrorFunction = 0x04, // receive side unable to execute function (ex/printer off-line)
            InvalidObject = 0x05, // invalid class instance
            InvalidPort = 0x06, // serial port disconnected

        } // ResponseCode enum


        public delegate void LinkStateChange(LinkState state);

        public enum LinkState
        {
            Idle = 0,
            Transmit,
            Receive
        }

        /// <summary>
        /// Both values are static, so the last call wins for all layers.
        /// </summary>
        public static void SetImageCallback(Form form, LinkStateChange callback)
        {
            mainForm = form;
            onLinkStateChange = callback;
        }

        public static void SetLinkState(LinkState state)
        {
            // Invoke blocks until the callback has run on the form's thread; with no form
            // registered, the state change is dropped.
            if (mainForm != null)
                mainForm.Invoke(onLinkStateChange, state);
        }

        /// <summary>
        /// Despite the name it holds one counter: it starts at 25, Success adds 1 up to MaxHits
        /// (50), CRCError subtracts 1 down to 0, and all other codes are ignored. From a reset it
        /// takes 25 net successes to reach 50.
        /// </summary>
        class StatsArray
        {
            public const uint MaxHits = 50;
            private uint hitCount = 25;

            public uint HitCount
            {
                get { return hitCount; }
            }

            public void Reset()
            {
                hitCount = 25;
            }

            public void RecordStats(ResponseCode code)
            {
                if (code == ResponseCode.Success)
                {
                    if (hitCount < StatsArray.MaxHits)
                        hitCount++;
                }
                else if (code == ResponseCode.CRCError)
                {
                    if (hitCount > 0)
                        hitCount--;
                }
            }

            public StatsArray()
            {
            }
        } // class StatsArray

        #endregion

        #region Constructor/Destructor


        private static System.Windows.Forms.Form mainForm = null;
        private static LinkStateChange onLinkStateChange;

        private OSIApplicationLayer()
        {
        }

        public OSIApplicationLayer(PortDescription info, string options)
        {
            sInfo = info;
            layer6 = new LayerPresentation(info, options);
        }

        public override string ToString()
        {
            return sInfo.ToString();
        }

        #region IDisposable Members

        /// <summary>
        /// Close releases the device, then the Layer5 object itself is disposed.
        /// </summary>
        public void Dispose()
        {
            Close();
            layer6.Layer5.Dispose();
        }

        #endregion

        #endregion

        #region Public Methods/Properties

        public Mibedor.ICE.Communications.IO.DeviceManagerType IOType
        {
            get { return layer6.Layer5.IOType; }
        }

        public bool IsOpen
        {
            get { return layer6.Layer5.IsOpen; }
        }

        /// <summary>
        /// Buffers are allocated and owned by the calling application.  They may or may not be encrypted.
        /// </summary>
        public ResponseCode Output(MemoryStream stream)
        {
            // Only a reference is kept, so a CRC retry in Input resends whatever this same stream
            // holds at that time.
            lastPoll = stream;

            return layer6.Output(stream);
        }
        
        /// <summary>
        /// Only Success and CRCError count toward statistics. Auto-profiling needs AutoProfile on
        /// and a non-Ethernet port; a CRC error widens the gap and retries, while a full hit count
        /// narrows it.
        /// </summary>
        public ResponseCode Input(MemoryStream stream)
        {
            ResponseCode retCode = layer6.Input(stream);

            if (retCode == ResponseCode.Success || retCode == ResponseCode.CRCError)
            {
                statistics.RecordStats(retCode);

                if (LayerSession.AutoProfile && sInfo.PType != PortType.Ethernet)
                {
                    if (retCode == ResponseCode.CRCError)
                    {
                        // check for buffer underuns or timing errors
                        if (LayerSession.ByteArrivalGap < 1000) // failsafe
                        {
                            // Up to three resends, each with a gap 5 ms wider, for example 40 to
                            // 45, 50 and 55. The wider gap stays in the static setting, and the
                            // results of these retries are not counted in the statistics.
                            for (int i = 1; i < 4; i++) // three tries
                            {
                                LayerSession.ByteArrivalGap += 5; // 5mS interbyte increment

                                layer6.Output(lastPoll);

                                retCode = layer6.Input(stream);
                                if (retCode != ResponseCode.CRCError)
                                    break; // retCode and stream are good stats/data, done!
                                
                            } // try to success or fail
                        }

                    }
                    else if (statistics.HitCount >= StatsArray.MaxHits) // check active reduction
                    {
                        // optimize latency
                        if (LayerSession.ByteArrivalGap > 10)
                        {
                            // One ms at a time with a floor of 10; the reset to 25 means another
                            // 25 net successes are needed before the next step.
                            LayerSession.ByteArrivalGap--; // reduce latency
                            statistics.Reset(); // reset count
                        }
                    }
                }
            }

            return retCode;
        }

        /// <summary>
        /// This count-based read skips statistics and auto-profiling.
        /// </summary>
        public ResponseCode Input(MemoryStream stream, int count)
        {
            return layer6.Input(stream, count);
        }

        #endregion

        #region Connect/Disconnect Methods

        public bool Open()
        {
            return layer6.Layer5.Open();
        }

        public void Close()
        {
            layer6.Layer5.Close();
        }

        #endregion

        #region Private Members

        private PortDescription sInfo = null;
        private LayerPresentation layer6 = null;
        private StatsArray statistics = new StatsArray();
        /// <summary>
        /// Set by Output; it stays null until the first Output, and Input resends it on a CRC
        /// error.
        /// </summary>
        private MemoryStream lastPoll = null;

        #endregion
    }
}
