/*
 * Adapts a serial port to the IPortManager interface, building and opening that port through the
 * static helpers on Serial. Only the first comma-separated entry of the name passed in is used as
 * the port. Write copies a stream to the port in chunks of up to 1024 bytes and marks the link as
 * transmitting while it does. Each Read waits through LayerSession for received bytes, then copies
 * them into the caller's stream. Serial.SetActive opens the port on demand before each transfer,
 * so calling Open first is not required.
 */
using System;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using System.IO.Ports;
using System.IO;

namespace Mibedor.ICE.MFC.Communications.IO
{
  class Bluetooth : IPortManager
  {
    private string portOptions;
    private string[] pNames;
    private SerialPort port;

    private bool isActive = false;
    private Byte[] outputTmp = new byte[1024];
    private Byte[] inputTmp = new byte[1024];

    public Bluetooth(string name, string options)
    {
      // A name with no comma yields a one-element array, so pNames[0] is always present.
      pNames = name.Split(',');
      portOptions = options;
      // Serial.Setup returns null when options is empty, so port can be null and every member
      // below checks for that.
      port = Serial.Setup(port, pNames[0],options);
    }

    #region IPortManager Members
    /// <summary>
    /// Break signalling is not supported here: the getter always returns false and the setter
    /// ignores its value.
    /// </summary>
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
      get { return PortManagerType.BlueTooth; }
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
        // Setup builds a new SerialPort each time; the previous instance is closed once replaced.
        SerialPort old = port;
        port = Serial.Setup(port, pNames[0],portOptions);
        if (old != null && old != port) { try { old.Close(); old.Dispose(); } catch { } }
      }
    }

    public void Open()
    {
      if(port != null)
      {
        try{port.Open();}
        catch(Exception ex){Program.PostException(ex);}
      }
    }
    public void Close()
    {
      if(port != null)
      {
        try{port.Close();}
        catch(Exception ex){Program.PostException(ex);}
      }
      // The reference is dropped after closing, so Open then does nothing and IsOpen stays false
      // until assigning Settings builds a new port.
      port = null;
    }
    public void FlushInput()
    {
      if (port != null) port.DiscardInBuffer();
    }
    public bool IsOpen
    {
      get { return port != null ? port.IsOpen : false; }
    }
    public bool IsActive
    {
      get { return isActive; }
    }

    public int Write(Stream stream)
    {
      int cnt = -1;
      // SetActive opens a closed port and returns false when the port is null or cannot be opened,
      // in which case nothing is sent and -1 is returned.
      isActive = Serial.SetActive(port);
      if(isActive)
      {
        XPlatformInterconnect.SetLinkState(CommProgressType.Transmit);
        while (stream.Position < stream.Length)
        {
          // A 2500-byte stream read from position 0 goes out as chunks of 1024, 1024 and 452
          // bytes.
          int xfers = (int)(stream.Length - stream.Position);
          xfers = xfers < outputTmp.Length ? xfers : outputTmp.Length;
          stream.Read(outputTmp, 0, xfers);
          // A failed chunk is posted and the loop moves on to the next one, so the count returned
          // is where the stream ended, not how much reached the port.
          try {port.Write(outputTmp, 0, xfers);}
          catch(System.Exception ex){Program.PostException(ex);}
        }
        cnt = (int)stream.Position;
        XPlatformInterconnect.SetLinkState(CommProgressType.Idle);
      }
      isActive = false;
      return cnt;
    }

    
    public int Read(Stream stream, int count)
    {
      int cnt = -1;
      isActive = Serial.SetActive(port);
      if (isActive)
      {
        // LayerSession.WaitForRxByteCount, passed this manager, decides how many bytes are taken
        // from the port.
        cnt = LayerSession.WaitForRxByteCount(count, this);
        if (cnt > 0)
        {
          // SerialPort.Read can return fewer bytes than asked for, so only the number it reports
          // is copied to the stream.
          cnt = port.Read(inputTmp, 0, cnt);
          stream.Write(inputTmp,0,cnt);
        }
      }
      return cnt;
    }

    public int Read(Stream stream)
    {
      int cnt = -1;
      isActive = Serial.SetActive(port);
      if (isActive)
      {
        cnt = LayerSession.WaitForRxBytes(inputTmp.Length, this);
        if (cnt > 0)
        {
          cnt = port.Read(inputTmp, 0, cnt);
          stream.Write(inputTmp, 0, cnt);
        }
      }
      isActive = false;
      return cnt;
    }
		public int BytesToRead
	  {
		  get 
		  {
			  // SerialPort.BytesToRead throws on a port that is not open; that error is posted and
			  // 0 is returned.
			  try { return this.port != null ? this.port.BytesToRead : 0; }
			  catch (Exception ex) { Program.PostException(ex); return 0; }
		  }
	  }
    #endregion
    #region IDisposable Members
    public void Dispose()
    {
      Close();
    } 
    #endregion
  }
}
