/*
 * Drives a serial port through the IPortManager interface and provides the static helpers Setup
 * and SetActive, which Bluetooth also uses. Setup turns a port name and an options text of the
 * form baud,parity,databits,stopbits into a configured SerialPort. Every transfer first calls
 * SetActive, which opens the port on demand. Write discards pending input, then sends the stream
 * in chunks of up to 2048 bytes and stops at the first failed chunk. Reads wait through
 * LayerSession for received bytes, then copy them into the caller's stream.
 */
using System;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using System.IO.Ports;
using System.IO;

namespace Mibedor.ICE.MFC.Communications.IO
{
  class Serial : IPortManager
  {
    private string portName;
    private string settings;
    private SerialPort port;

    private bool isActive = false;
    private Byte[] outputTmp = new byte[2048];
    private Byte[] inputTmp = new byte[2048];

    public Serial(string com, string setup)
    {
      portName = com;
      settings = setup;
      port = Setup(null,portName, settings);
    }
    #region IPortManager Members
    public bool BreakState
    {
      get
      {
        return port.BreakState;
      }
      set
      {
        port.BreakState = value;
      }
    }

    public PortManagerType DType
    {
      get { return PortManagerType.Serial; }
    }

    public string Settings
    {
      get { return settings; }
      // Setup builds a new SerialPort whenever the name yields a port name; the previous one is
      // then closed and disposed.
      set { settings = value; SerialPort old = port; port = Setup(port,portName, settings); if (old != null && old != port) { try { old.Close(); old.Dispose(); } catch { } } }
    }

    public void Open()
    {
      if(port != null)
      {
        // Open errors are ignored here, since SetActive tries again before each transfer.
        try{port.Open();}
        catch{}
      }
    }
    public void Close()
    {
      if(port != null)
      {
        // The port object is kept after closing, so it can be reopened later.
        try{port.Close();}
        catch{}
      }
    }
    public void FlushInput()
    {
      // Pending input is discarded by reading it one byte at a time.
      if (port != null)
      {
        while(port.BytesToRead > 0) port.ReadByte();
      }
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
      isActive = SetActive(port);
      if(isActive)
      {
        XPlatformInterconnect.SetLinkState(CommProgressType.Transmit);
        // Input is cleared before sending, so a reply read afterwards is not mixed with earlier
        // bytes.
        port.DiscardInBuffer();
        while (stream.Position < stream.Length)
        {
          int xfers = (int)(stream.Length - stream.Position);
          xfers = xfers < outputTmp.Length ? xfers : outputTmp.Length;
          stream.Read(outputTmp, 0, xfers);
          try {port.Write(outputTmp, 0, xfers);}
          catch(System.Exception ex){Program.PostException(ex); stream.Position -= xfers; break;}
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
        try
        {
          cnt = LayerSession.WaitForRxByteCount(count, this);
          if (cnt > 0)
          {
            cnt = port.Read(inputTmp, 0, cnt);
            stream.Write(inputTmp, 0, cnt);
          }
        }
        catch { cnt = 0; }
      }
      return cnt;
    }

    public int Read(Stream stream)
    {
      int cnt = -1;
      isActive = Serial.SetActive(port);
      if (isActive)
      {
        // Asks LayerSession for up to the 2048-byte buffer size.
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
				  try
				  {
					  return this.port != null ? this.port.BytesToRead : 0;
				  }
				  catch
				  {
				  }
				  return 0;
			  }
		  }


      #endregion
    #region IDisposable Members
    public void Dispose()
    {
      Close();
      // Unlike Close, Dispose releases the port and clears the field, so later calls find no port.
      if(port != null) {try{port.Dispose();}catch{}}
      port = null;
    } 
    #endregion

    #region Serial Helpers

    /// <summary>
    /// Returns true only when the port ends up open, and returns false for a null port.
    /// </summary>
    internal static bool SetActive(SerialPort port)
  	{
  		if (port != null)
  		{
  			if (!port.IsOpen)
  			{
  				try
  				{
  					port.Open();
  					return port.IsOpen;
  				}
  				catch (Exception ex)
  				{
  					Program.PostException(ex);
  					// This changes only the parameter; the caller's field keeps the port, so the
  					// next transfer tries to open it again.
  					port = null;
  					return false;
  				}
  			}
  			else return port.IsOpen;
  		}
  		else return false;
  	}
  	internal static SerialPort Setup(SerialPort port, string portName, string options)
  	{
  		// With empty options the port passed in is returned unchanged.
  		if (!string.IsNullOrEmpty(options))
  		{
        string[] parts;
        if (portName != null && (portName = _extract_port_name(portName)) != null)
  			{
  				try
  				{
  					// A fresh SerialPort is built whenever a port name can be extracted; otherwise
  					// the options are applied to the port passed in.
  					port = new SerialPort(portName);
  					port.ReadBufferSize = 2048;
            port.WriteTimeout = 500;
            // The read timeout comes from LayerSession.ByteArrivalTimeOut.
            port.ReadTimeout = (int)LayerSession.ByteArrivalTimeOut;
  				}
  				catch (Exception ex) { Program.PostException(ex); return null; }
  			}
  			// Example: "9600,N,8,1" gives 9600 baud, no parity, 8 data bits and one stop bit.
  			// Fields left out keep the SerialPort defaults.
  			parts = options.Split(',');
  			// int.Parse throws on non-numeric text, and that exception is not caught here.
  			if (parts.Length > 0) port.BaudRate = int.Parse(parts[0]);
  			if (parts.Length > 1)
  			{
  				// Only the first letter counts, in either case; an unknown letter leaves the
  				// parity unchanged.
  				if (parts[1].StartsWith("N") || parts[1].StartsWith("n")) port.Parity = Parity.None;
  				else if (parts[1].StartsWith("E") || parts[1].StartsWith("e")) port.Parity = Parity.Even;
  				else if (parts[1].StartsWith("O") || parts[1].StartsWith("o")) port.Parity = Parity.Odd;
  				else if (parts[1].StartsWith("M") || parts[1].StartsWith("m")) port.Parity = Parity.Mark;
  				else if (parts[1].StartsWith("S") || parts[1].StartsWith("s")) port.Parity = Parity.Space;
  			}
  			if (parts.Length > 2) port.DataBits = int.Parse(parts[2]);
  			if (parts.Length > 3)
  			{
  				// Only "1" and "2" are recognised; any other text leaves the stop bits unchanged.
  				if (parts[3].StartsWith("1")) port.StopBits = StopBits.One;
  				else if (parts[3].StartsWith("2")) port.StopBits = StopBits.Two;
  			}
  
  		}
  		return port;
  	}
  	/// <summary>
  	/// Takes the first "COM" and the digits right after it, for example "Bluetooth (COM12)" gives
  	/// "COM12". A device path such as "/dev/ttyUSB0" is taken up to its first space. Returns null
  	/// if neither is found.
  	/// </summary>
  	static string _extract_port_name(string portName)
  	{
  		string port = null;
  		if (!string.IsNullOrEmpty(portName))
  		{
  			// The match is case-sensitive, so "com3" is not found.
  			int idx = portName.IndexOf("COM");
  			if (idx >= 0)
  			{
  				int cnt = 3;
  				for (int i = idx + 3; i < portName.Length; ++i)
  				{
  					if (char.IsDigit(portName[i])) cnt++;
  					else break;
  				}
  				// "COM" with no digits after it yields null.
  				if (cnt > 3) port = portName.Substring(idx, cnt);
  			}
  			else if (portName.StartsWith("/dev/")) port = portName.Split(' ')[0];
  		}
  		return port;
  	}
    #endregion
  }
}
