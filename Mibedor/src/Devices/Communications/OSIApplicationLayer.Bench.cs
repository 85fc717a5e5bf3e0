using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using TestComms;

namespace Mibedor.Devices.Communications
{
    /// <summary>
    /// Queued bench exchanges: each CommStream is sent raw over the port, with no OSI framing,
    /// one at a time on a worker thread, and its callback runs on the owner's UI thread.
    /// </summary>
    internal partial class OSIApplicationLayer
    {
        public enum LinkState { Idle = 0, Transmit, Receive }

        public delegate void LinkStateChange(LinkState state);

        Control owner;
        LinkStateChange onLinkStateChange;
        Queue<CommStream> messages = new Queue<CommStream>();
        Thread worker = null;

        public OSIApplicationLayer(Control owner, LinkStateChange callback, PortDescription info, string options)
            : this(info, options)
        {
            this.owner = owner;
            this.onLinkStateChange = callback;
        }

        /// <summary>
        /// Opens the port through the port manager the host builds for the stored description and
        /// options.
        /// </summary>
        public bool Open()
        {
            return Open(XPlatformInterconnect.GetPortManager(sInfo, layer6.Layer5.PortOptions));
        }

        public bool BreakState
        {
            get { return layer6.Layer5.PortManger != null && layer6.Layer5.PortManger.BreakState; }
            set { if (layer6.Layer5.PortManger != null) layer6.Layer5.PortManger.BreakState = value; }
        }

        public void AddMessage(CommStream stream)
        {
            lock (messages)
            {
                messages.Enqueue(stream);
                if (worker == null)
                {
                    worker = new Thread(runMessages);
                    worker.IsBackground = true;
                    worker.Start();
                }
            }
        }

        /// <summary>
        /// Sends the queued requests in order; each reply replaces the request in its stream. The
        /// worker ends when the queue is empty, and the next AddMessage starts another.
        /// </summary>
        void runMessages()
        {
            while (true)
            {
                CommStream stream;
                lock (messages)
                {
                    if (messages.Count == 0)
                    {
                        worker = null;
                        return;
                    }
                    stream = messages.Dequeue();
                }

                CommResponseCode code;
                try
                {
                    setLinkState(LinkState.Transmit);
                    code = layer6.Layer5.Write(stream);
                    if (code == CommResponseCode.Success)
                    {
                        setLinkState(LinkState.Receive);
                        code = layer6.Layer5.Read(stream);
                    }
                }
                catch (Exception)
                {
                    // A port closed during the exchange.
                    code = CommResponseCode.InvalidPort;
                }
                setLinkState(LinkState.Idle);

                stream.ResponseCode = code;
                if (stream.Callback != null)
                    invokeOwner(stream.Callback, stream);
            }
        }

        void setLinkState(LinkState state)
        {
            if (onLinkStateChange != null)
                invokeOwner(onLinkStateChange, state);
        }

        void invokeOwner(Delegate method, object arg)
        {
            // The owner may close while an exchange is running; its reply is then dropped.
            try
            {
                if (owner != null && owner.IsHandleCreated && !owner.IsDisposed)
                    owner.BeginInvoke(method, arg);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
