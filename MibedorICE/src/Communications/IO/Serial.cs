/*
 * Wraps a SerialPort behind IDeviceManager, configured from a comma-separated string of baud rate,
 * parity, data bits and stop bits. The static Setup and SetActive helpers build or reconfigure a
 * port and open it on demand, and Bluetooth uses them as well. Each Write and Read calls SetActive
 * first, so an unopened port is opened lazily. Transfers go through 1024-byte buffers; Write also
 * sets the application layer link state, and the reads ask LayerSession how many bytes to take.
 */
using Mibedor.ICE.Communications.Layers;
using System;
using System.IO;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Mibedor.ICE.Communications.IO
	{
	//-------------------------------------------------------------------------
	// This is a wrapper for the serial port interface, to simplify the 
	// interface.
	class Serial : IDeviceManager 
		{
		private string				portName				= null;
		private string				settings				= null;
		private SerialPort			port					= null;
		private bool				isActive				= false;
		private byte[]				outputTmp				= new byte[1024];
		private byte[]				inputTmp				= new byte[1024];

		//---------------------------------------------------------------------
		public Serial( string com, string setup )
			{
			portName				= com;
			settings				= setup;
			// With empty settings Setup returns null, and every operation then does nothing or
			// returns -1, 0 or false.
			port					= Setup( null, portName, settings );
			}

		//---------------------------------------------------------------------
		public DeviceManagerType DType	{ get { return DeviceManagerType.Serial; } }
		
		//---------------------------------------------------------------------
		public string Settings
			{
			set 
				{ 
				settings			= value;
				// Reuses the existing port and only changes its line settings.
				port				= Setup( port, portName, settings );
				}

			get { return settings; }
			}

		//---------------------------------------------------------------------
		public void Open()
			{
			if ( port != null )
				try { port.Open(); }
				catch( Exception err ) { Program.PostException( err, true ); }
			}

		//---------------------------------------------------------------------
		public void Close()
			{
			// Unlike Bluetooth, the port object is kept, so a later Open or transfer can reopen
			// it; Dispose releases it.
			if ( port != null )
				try { port.Close(); }
				catch { }
			}

		//---------------------------------------------------------------------
		public void FlushInput()
			{
			if ( port != null ) port.DiscardInBuffer();
			}

		//---------------------------------------------------------------------
		public bool IsOpen				{ get { return port != null ? port.IsOpen : false; } }
		
		//---------------------------------------------------------------------
		public bool IsActive			{ get { return isActive; } }

		//---------------------------------------------------------------------
		public int Write( Stream stream )
			{
			int					bytes			= -1;

			isActive				= SetActive( port );

			if ( isActive )
				{
				OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Transmit );
				// Unread input is discarded before sending, so the following Read sees only bytes
				// received after this write.
				port.DiscardInBuffer();

				while( stream.Position < stream.Length )
					{
					int			len				= (int)( stream.Length - stream.Position );

					len						= len < outputTmp.Length ? len : outputTmp.Length;

					stream.Read( outputTmp, 0, len );

					// For a 2500-byte stream at position 0 the chunks are 1024, 1024 and 452; if
					// the second fails, Position goes from 2048 back to 1024, and 1024 is
					// returned.
					try { port.Write( outputTmp, 0, len ); }
					catch( Exception err ) { Program.PostException( err, true ); stream.Position -= len; break; }
					}

				bytes					= (int)stream.Position;
				
				OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Idle );
				}

			isActive				= false;

			return bytes;
			}

		//---------------------------------------------------------------------
		public int Read( Stream stream, int count )
			{
			int					bytes			= -1;
			isActive				= SetActive( port );

			if ( isActive )
				{
				try
					{
					// An exception from the wait or the port read returns 0, which keeps -1 for a
					// port that could not be opened.
					bytes					= LayerSession.WaitForRxByteCount( count, this );

					if ( bytes > 0 )
						{
						bytes = port.Read( inputTmp, 0, bytes );
						stream.Write( inputTmp, 0, bytes );
						}
					}
				catch { bytes = 0; }
				}

			return bytes;
			}

		//---------------------------------------------------------------------
		public int Read( Stream stream )
			{
			int					bytes			= -1;
			isActive				= SetActive( port );

			if ( isActive )
				{
				// The whole buffer size is requested, so one call moves at most 1024 bytes.
				bytes					= LayerSession.WaitForRxBytes( inputTmp.Length, this );
				
				if ( bytes > 0 )
					{
					bytes = port.Read( inputTmp, 0, bytes );

					stream.Write( inputTmp, 0, bytes );
					}
				}

			isActive				= false;

			return bytes;
			}

		//---------------------------------------------------------------------
		public int BytesToRead
			{ 
			get 
				{
				try
					{
					return port != null ? port.BytesToRead : 0;
					}
				catch( Exception err ) { Program.PostException( err, true ); return 0; }

				}
			}

		//---------------------------------------------------------------------
		public void Dispose()
			{
			// Close, then Dispose, then clearing the field leaves IsOpen false and makes the
			// transfer methods return -1.
			Close();

			if ( port != null )
				try { port.Dispose(); }
				catch { }

			port					= null;
			}

		//---------------------------------------------------------------------
		internal static bool SetActive( SerialPort port )
			{
			if ( port != null )
				{
				// Opens the port on first use; an open failure is reported and yields false, so
				// callers skip the transfer.
				if ( !port.IsOpen )
					{
					try
						{
						port.Open();
						return port.IsOpen;
						}
					catch( Exception err ) 
						{ 
						Program.PostException( err, true ); 
						port					= null;
						return false; 
						}
					}
				else
					return port.IsOpen;
				}

			return false;
			}

		//---------------------------------------------------------------------
		internal static SerialPort Setup( SerialPort port, string portName, string options )
			{
			// Null or empty options return the given port unchanged, which may be null.
			if ( !string.IsNullOrEmpty( options ) )
				{
				if ( port == null )
					{
					try 
						{ 
						port				= new SerialPort( portName );
						// Up to 4096 received bytes are buffered between reads.
						port.ReadBufferSize	= 4096;
						// Writes fail after 10 ms; Write reports the failed chunk and stops,
						// returning the position reached before it.
						port.WriteTimeout	= 10;
						}
					catch( Exception err ) 
						{ 
						Program.PostException( err, true );
						return null;
						}
					}


				// "9600,N,8,1" gives 9600 baud, no parity, 8 data bits and one stop bit; trailing
				// fields that are left out keep the port's current values.
				string[]		setup		= options.Split( ',' );	// get it broken down into elements

				if ( setup.Length > 0 )
					port.BaudRate			= int.Parse( setup[ 0 ] );

				if ( setup.Length > 1 )
					{
					// Parity is chosen from the first letter of the field in either case; any
					// other letter keeps the current parity.
					if ( setup[ 1 ].StartsWith( "N" ) || setup[ 1 ].StartsWith( "n" ) )
						port.Parity				= Parity.None;
					else if ( setup[ 1 ].StartsWith( "E" ) || setup[ 1 ].StartsWith( "e" ) )
						port.Parity				= Parity.Even;
					else if ( setup[ 1 ].StartsWith( "O" ) || setup[ 1 ].StartsWith( "o" ) )
						port.Parity				= Parity.Odd;
					else if ( setup[ 1 ].StartsWith( "M" ) || setup[ 1 ].StartsWith( "m" ) )
						port.Parity				= Parity.Mark;
					else if ( setup[ 1 ].StartsWith( "S" ) || setup[ 1 ].StartsWith( "s" ) )
						port.Parity				= Parity.Space;
					}

				if ( setup.Length > 2 )
					port.DataBits			= int.Parse( setup[ 2 ] );

				if ( setup.Length > 3 )
					{
					// Only the leading character is checked, so "1.5" sets one stop bit, and any
					// other value keeps the current setting.
					if ( setup[ 3 ].StartsWith( "1" ) )
						port.StopBits			= StopBits.One;
					else if ( setup[ 3 ].StartsWith( "2" ) )
						port.StopBits			= StopBits.Two;
					}
				}

			return port;
			}
		
		}
	}
