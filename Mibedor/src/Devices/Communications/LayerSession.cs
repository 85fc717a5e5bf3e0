/*
 * Wraps one port manager behind a session that checks its arguments and port state, then reports
 * the outcome of each write or read as a CommResponseCode. The static arrival timeout, gap and
 * auto-profile settings are shared by every session and are read by the two wait helpers. Those
 * helpers poll a port's BytesToRead under one shared Stopwatch to decide when a response has
 * started and finished. Open must succeed before Write or Read can return anything but
 * InvalidObject or InvalidPort.
 */
using Mibedor.Devices.Hardware;
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace Mibedor.Devices.Communications
{
    internal class LayerSession : IDisposable
    {
        PortDescription info;
        string portOptions;
        IPortManager port;

        /// <summary>
        /// Milliseconds to wait for the first byte of a response, and the limit on each later
        /// waiting phase in the helpers below.
        /// </summary>
        private static uint byteArrivalTmout = 2500;
        /// <summary>
        /// Milliseconds slept between polls in WaitForRxByteCount; in WaitForRxBytes it is the
        /// quiet time that ends a response. OSIApplicationLayer tunes it at run time.
        /// </summary>
        private static uint byteArrivalGap = 40;
        private static bool autoProfile = false;

        public string PortName { get { return info != null ? info.ToString() : string.Empty; } }
        public string PortOptions { get { return portOptions; } }

        public static uint ByteArrivalTimeOut { get { return byteArrivalTmout; } set { byteArrivalTmout = value; } }
        public static uint ByteArrivalGap { get { return byteArrivalGap; } set { byteArrivalGap = value; } }
        public static bool AutoProfile { get { return autoProfile; } set { autoProfile = value; } }

        public PortManagerType IOType { get { return port != null ? port.DType : PortManagerType.Unassigned; } }
        public IPortManager PortManger { get { return this.port; }}

        public LayerSession(PortDescription pInfo, string options)
        {
            this.info = pInfo;
            this.portOptions = options;
            this.port = null;
        }

        public CommResponseCode Write(Stream stream)
        {
            CommResponseCode retval = CommResponseCode.Success;
            // Argument checks come before the port check, so a null or empty stream returns
            // InvalidObject even when the port is closed.
            if (stream == null || stream.Length < 1)
            {
                retval = CommResponseCode.InvalidObject;
            }
            else if (!IsOpen)
            {
                retval = CommResponseCode.InvalidPort;
            }
            else
            {
                // Rewinds so the whole stream is sent whatever position the caller left it at.
                stream.Seek(0, SeekOrigin.Begin);
                if (port.Write(stream) < 1)
                {
                    retval = CommResponseCode.InvalidPort;
                }
            }
            return retval;
        }

        public CommResponseCode Read(Stream stream)
        {
            CommResponseCode retval = CommResponseCode.Success;
            if (stream == null)
            {
                retval = CommResponseCode.InvalidObject;
            }
            else if (!IsOpen)
            {
                retval = CommResponseCode.InvalidPort;
            }
            else
            {
                // Empties the stream first so it holds only this response.
                stream.SetLength(0);
                if (port.Read(stream) < 1)
                {
                    retval = CommResponseCode.NoResponse;
                }
            }
            return retval;
        }
        public CommResponseCode Read(Stream stream, int count)
        {
            CommResponseCode retval = CommResponseCode.Success;
            if (stream == null)
            {
                retval = CommResponseCode.InvalidObject;
            }
            else if (!IsOpen)
            {
                retval = CommResponseCode.InvalidPort;
            }
            else
            {
                stream.SetLength(0);
                if (port.Read(stream, count) < 1)
                {
                    retval = CommResponseCode.NoResponse;
                }
            }
            return retval;
        }

        private static Stopwatch rxStopWatch = new Stopwatch();
        /// <summary>
        /// Runs three phases: wait up to the timeout for a first byte, restart the timer and wait
        /// for count bytes, then keep polling until the count stays unchanged for two polls in a
        /// row. Returns BytesToRead, which can be below or above count.
        /// </summary>
        internal static int WaitForRxByteCount(int count, IPortManager dev)
        {

            // wait for the first response character byte arrival time out
            rxStopWatch.Reset(); rxStopWatch.Start();
            while (dev.BytesToRead == 0)
            {
                XPlatformInterconnect.DoEvents();
                XPlatformInterconnect.Sleep((int)byteArrivalGap);
                if (rxStopWatch.ElapsedMilliseconds >= byteArrivalTmout)
                    break;
            }
         
            // a response has been received if a character is found
            if (dev.BytesToRead > 0)
            {
                XPlatformInterconnect.SetLinkState(CommProgressType.Receive);

                // wait the required number of characters
                rxStopWatch.Reset(); rxStopWatch.Start();
                while (dev.BytesToRead < count)
                {
                    XPlatformInterconnect.DoEvents();
                    XPlatformInterconnect.Sleep((int)byteArrivalGap);
                    if (rxStopWatch.ElapsedMilliseconds >= byteArrivalTmout)
                        break;
                }

                // create arrival time out
                int n = dev.BytesToRead;
                // The timer is not restarted here, so time spent in the previous phase counts
                // against this one. With a gap of 40 ms the loop ends about 80 ms after the last
                // byte arrives.
                for (int i = 0; i < 2; )
                {
                    XPlatformInterconnect.DoEvents();
                    XPlatformInterconnect.Sleep((int)byteArrivalGap);
                    if (rxStopWatch.ElapsedMilliseconds >= byteArrivalTmout)
                        break;

                    if (dev.BytesToRead == n)
                        i++;
                    else
                    {
                        n = dev.BytesToRead;
                        i = 0;
                    }
                }
            }
            rxStopWatch.Stop();

            XPlatformInterconnect.SetLinkState(CommProgressType.Idle);
            return dev.BytesToRead;
        }

        internal static int WaitForRxBytes(int maxCharacters, IPortManager dev)
        {
            int count = 0;

            // wait for the first response character byte arrival time out
            rxStopWatch.Reset(); rxStopWatch.Start();
            // Polls every 10 ms until at least one byte is waiting or the arrival timeout has
            // passed.
            do
            {
                count = dev.BytesToRead;
                if (count < 1)
                {
                    XPlatformInterconnect.DoEvents();
                    XPlatformInterconnect.Sleep(10);
                }
            }
            while (rxStopWatch.ElapsedMilliseconds < byteArrivalTmout && count == 0);

            // a response has been received if a character is found
            if (count > 0)
            {
                XPlatformInterconnect.SetLinkState(CommProgressType.Receive);

                // wait for byte arrival time out
                int lastcount = count;
                rxStopWatch.Reset(); rxStopWatch.Start();
                // The timer restarts whenever the count changes, so the loop ends once no byte has
                // arrived for ByteArrivalGap ms. With a gap of 40, bytes at 0 and 30 ms end it
                // near 70 ms.
                do
                {
                    XPlatformInterconnect.Sleep(10);

                    count = dev.BytesToRead;
                    if (count != lastcount)
                    { rxStopWatch.Reset(); rxStopWatch.Start(); }
                    lastcount = count;

                } while (rxStopWatch.ElapsedMilliseconds < byteArrivalGap);

                XPlatformInterconnect.SetLinkState(CommProgressType.Idle);

                // return just what was requested
                if (count > maxCharacters)
                    count = maxCharacters;
            }
            rxStopWatch.Stop();
            return count;
        }

        /// <summary>
        /// A different port already held is closed before being replaced. Passing null closes and
        /// drops the current port and returns false.
        /// </summary>
        public bool Open(IPortManager iPort)
        {
            if (port == null) port = iPort;
            else if (port != iPort)
            {
                port.Close();
                port = iPort;
            }

            if (port != null)
                port.Open();

            return IsOpen;
        }

        public void Close()
        {
            if(port != null)
                port.Close();

            // Dropping the reference makes IOType report Unassigned and IsOpen report false.
            port = null;
        }

        public void Dispose()
        {
            this.Close();
        }

        public bool IsOpen { get { return port != null ? port.IsOpen : false; } }

    }
}
