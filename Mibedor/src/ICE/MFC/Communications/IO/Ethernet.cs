/*
 * Runs a TCP client over IPv4, taking the remote endpoint from an address (or host name) and the
 * port number held in the options text. Open builds and tunes the socket, then connects through
 * ConnectToRemote. ConnectToRemote starts an asynchronous connect and waits up to about 3.5
 * seconds, alternating the link state while it waits. Write reconnects if needed, discards any
 * pending input, then sends the stream in chunks of up to 2048 bytes. Each Read waits up to two
 * seconds for data, then takes whatever has arrived, capped at the buffer size. Changing Settings
 * closes the socket and reopens it.
 */
using System;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;

namespace Mibedor.ICE.MFC.Communications.IO
{
  class Ethernet : IPortManager
  {
    private Socket port;
    /// <summary>
    /// Set by Open and reused by ConnectToRemote whenever Write has to reconnect.
    /// </summary>
    private IPEndPoint ipEnd;
    private string connName;
    private string portOptions;

    private bool isActive = false;
    /// <summary>
    /// Set before the asynchronous connect starts and cleared by its callback on another thread;
    /// the wait loop in ConnectToRemote polls it.
    /// </summary>
    private bool isConnecting = false;
    private Byte[] outputTmp = new byte[2048];
    private Byte[] inputTmp = new byte[2048];

    /// <summary>
    /// Nothing connects here; the socket is created by Open.
    /// </summary>
    public Ethernet(string addr, string options)
    {
      connName = addr;
      portOptions = options;
    }

    #region IPortManager Members
    public bool BreakState
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public PortManagerType DType
    {
      get { return PortManagerType.Network; }
    }

    public string Settings
    {
      get
      {
        return portOptions;
      }
      set
      {
        portOptions = value;
        // The socket is rebuilt only if one already exists, so a closed manager stays closed until
        // Open is called.
        if (port != null)
        {
          Close();
          Open();
        }
      }
    }

    public void Open()
    {
      if (port == null)
      {
        // Null when the address or port text is empty or the address cannot be resolved; Close
        // then leaves port null.
        ipEnd = EndPointFromOptions(connName, portOptions);
        if (ipEnd != null)
        {
          try
          {
            this.port = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // DontLinger lets Close return without waiting for unsent data, and NoDelay sends
            // small frames at once instead of batching them.
            port.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DontFragment, true);
            port.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
            port.NoDelay = true;
            port.Blocking = true;
            port.SendTimeout = 1500;
            ConnectToRemote();
            XPlatformInterconnect.SetLinkState(CommProgressType.Idle);
            // If the connect did not finish within the wait, the socket is dropped, so IsOpen
            // reports false.
            if (!port.Connected) Close();
          }
          catch (Exception ex) { Program.PostException(ex); }
        }
        else Close();
      }
    }

    public void Close()
    {
      if (port != null)
      {
        try
        {
          // Shutdown can throw on a socket that never connected; such errors are ignored and port
          // is cleared regardless.
          this.port.Shutdown(SocketShutdown.Both);
          this.port.Close();
        }
        catch { }
      }
      port = null;
    }

    public void FlushInput()
    {
      if (this.port != null)
      {
        try
        {
          // Bytes already received are drained and discarded, at most 2048 per Receive call.
          while (port.Available > 0)
          {
            int xfer = port.Available;
            if (xfer > inputTmp.Length) xfer = inputTmp.Length;
            port.Receive(inputTmp, xfer, SocketFlags.None);
          }
        }
        catch (Exception ex) { Program.PostException(ex); }
      }
    }

    public bool IsOpen
    {
      // True once a socket exists, even if it is not currently connected.
      get { return port != null; }
    }

    public bool IsActive
    {
      get { return isActive; }
    }

    public int Write(Stream stream)
    {
      int cnt = -1;
      if (port != null)
      {
        if (this.port.Connected == false) this.ConnectToRemote();
        if (this.port.Connected)
        {
          // Stale input is discarded before sending, so the next Read sees only bytes that arrived
          // after this write.
          FlushInput();
          try
          {
            cnt = 0;
            XPlatformInterconnect.SetLinkState(CommProgressType.Transmit);
            while (stream.Position < stream.Length)
            {
              int xfers = (int)(stream.Length - stream.Position);
              xfers = xfers < outputTmp.Length ? xfers : outputTmp.Length;
              stream.Read(outputTmp, 0, xfers);
              this.port.Send(outputTmp, xfers, SocketFlags.None);
              // cnt counts the bytes sent by this call, regardless of where the stream started.
              cnt += xfers;
            }
          }
          catch (Exception ex) 
          {
            if (ex is SocketException)
            {
              // A connection reset by the peer is not posted, but the call still returns -1.
              if (!(((SocketException)ex).SocketErrorCode == SocketError.ConnectionReset))
                Program.PostException(ex);
            }
            else Program.PostException(ex);
            cnt = -1;
          }
          finally{XPlatformInterconnect.SetLinkState(CommProgressType.Idle);}
        }
      }
      return cnt;
    }

    public int Read(Stream stream, int count)
    {
      int cnt = -1;
      try
      {
        if (port.Connected)
        {
          // The timeout is in microseconds, so this waits up to 2 seconds. Its result is not
          // checked; Available decides, and 0 is returned when nothing arrived.
          port.Poll(2000000, SelectMode.SelectRead);
          cnt = port.Available;
          if (cnt > 0)
          {
            XPlatformInterconnect.SetLinkState(CommProgressType.Receive);
            // Example: with 5000 bytes pending, 2048 are taken now and the rest are left for the
            // next Read.
            if (cnt > inputTmp.Length) cnt = inputTmp.Length;
            port.Receive(inputTmp, cnt, SocketFlags.None);
            stream.Write(inputTmp, 0, cnt);
          }
          XPlatformInterconnect.SetLinkState(CommProgressType.Idle);
        }
      }
      catch (Exception ex) {Program.PostException(ex); cnt = -1;}
      return cnt;
    }
    public int Read(Stream stream)
    {
      int cnt = -1;
      try
      {
        if (port.Connected)
        {
          port.Poll(2000000, SelectMode.SelectRead);
          cnt = port.Available;
          if (cnt > 0)
          {
            XPlatformInterconnect.SetLinkState(CommProgressType.Receive);
            if (cnt > inputTmp.Length) cnt = inputTmp.Length;
			      port.Receive(inputTmp, cnt, SocketFlags.None);
            stream.Write(inputTmp, 0, cnt);
          }
          XPlatformInterconnect.SetLinkState(CommProgressType.Idle);
        }
      }
      catch (Exception ex) {Program.PostException(ex); cnt = -1;}
      return cnt;
    }
    #endregion

    #region IPortManager Members


    public int BytesToRead
    {
      get { return port != null ? port.Available : 0; }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      this.Close();
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// Returns whether the socket ended up connected; it returns false at once if there is no
    /// socket or it is already connected.
    /// </summary>
    private bool ConnectToRemote()
    {
      if (port != null && port.Connected == false)
      {
        // Any earlier connection state is torn down first; errors from doing so are ignored.
        _disconnet();
        isConnecting = true;
        try
        {
          // The callback runs on another thread and clears isConnecting when the attempt ends,
          // whether it succeeds or fails.
          port.BeginConnect(ipEnd, new AsyncCallback(AsyncConnectCallback), null);

          int cnt = 0;
          while (isConnecting)
          {
            XPlatformInterconnect.SetLinkState(CommProgressType.Receive);
            Thread.Sleep(250);
            XPlatformInterconnect.SetLinkState(CommProgressType.Transmit);
            Thread.Sleep(250);
            // Each pass sleeps 500 ms, so the loop gives up after seven passes, about 3.5 seconds.
            if (++cnt >= 7) break;
          }
        }
        catch { }
        return port.Connected;
      }
      else return false;
    }
    private void AsyncConnectCallback(IAsyncResult asyn)
    {
      if (port != null)
      {
        // A failed connect is ignored here; the caller checks Connected instead.
        try{port.EndConnect(asyn);}
        catch{}
      }
      isConnecting = false;
    }
    #endregion
    #region Class Helpers:
    private static IPEndPoint EndPointFromOptions(string addr, string portTxt)
    {
      if (!string.IsNullOrEmpty(addr) && !string.IsNullOrEmpty(portTxt))
      {
        int port = 0;
          IPAddress ip;
          // Port text that does not parse (for example "abc") is posted as an error and port 9670
          // is used instead.
          try{port = int.Parse(portTxt);}
          catch(Exception ex){Program.PostException(ex); port = 9670;}
          ip = null;
          try {ip = IPAddress.Parse(addr);}
          catch(Exception ex)
          {
              // Text that is not an IP address is treated as a host name and resolved by DNS; the
              // first IPv4 address returned is used, as the socket is IPv4.
              IPHostEntry remote = null;
              try {remote = Dns.GetHostEntry(addr);}
              catch(Exception dnsEx){Program.PostException(dnsEx);}
              if (remote != null) ip = Array.Find(remote.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);
              if (ip == null) Program.PostException(ex);
          }
          if (ip != null) return new IPEndPoint(ip, port);
      }
      return null;
    }
    private void _disconnet()
    {
      if (this.port != null)
      {
        try
        {
          // Disconnect(true) keeps the socket usable for another BeginConnect.
          port.Disconnect(true);
          port.Shutdown(SocketShutdown.Both);
        }
        catch { }
      }
    }
    #endregion
  }
}
