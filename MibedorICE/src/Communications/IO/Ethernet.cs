/*
 * Carries the device link over a TCP socket to a host given by name or IP address, with the port
 * number taken from the settings text. Open resolves the endpoint and configures a blocking
 * socket, then connects through ConnectToRemote. That method starts an asynchronous connect and
 * waits about 3.5 seconds for AsyncConnectCallback to clear isConnecting. Write reconnects if
 * needed, drains pending input and sends the stream in chunks of up to 1024 bytes. Read waits up
 * to 2 seconds and copies what is available, and each transfer updates the application layer link
 * state.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Mibedor.ICE.Communications.Layers;

namespace Mibedor.ICE.Communications.IO
	{
	class Ethernet : IDeviceManager 
		{
		Socket						port					= null;
		IPEndPoint					ipEnd					= null;
		/// <summary>
		/// Host name or dotted IP address, passed to EndPointFromOptions together with portOptions,
		/// which here holds the TCP port number as text.
		/// </summary>
		string						connName				= null;
		string						portOptions				= null;
		bool						isActive				= false;
		/// <summary>
		/// Set by ConnectToRemote before BeginConnect and cleared by AsyncConnectCallback once the
		/// attempt completes.
		/// </summary>
		bool						isConnecting			= false;
		private byte[]				outputTmp				= new byte[1024];
		private byte[]				inputTmp				= new byte[1024];

		//---------------------------------------------------------------------
		public Ethernet( string addr, string options )
			{
			connName				= addr;
			portOptions				= options;
			}

		//---------------------------------------------------------------------
		public DeviceManagerType DType	{ get { return DeviceManagerType.Network; } }
		
		//---------------------------------------------------------------------
		public string Settings
			{
			set 
				{
				portOptions			= value;

				if ( port != null )
					{
					// Changing settings on an open socket reconnects with the new port number; a
					// closed one waits for the next Open.
					Close();
					Open();
					}
				}

			get { return portOptions; }
			}
		//---------------------------------------------------------------------
		public void Open()
			{
			// A second Open on an existing socket does nothing; Close must run first to reconnect.
			if ( port == null )
				{
				ipEnd				= EndPointFromOptions( connName, portOptions );

				if ( ipEnd != null )
					{
					try
						{
						//---------------------------------------------------------
						// try to make the connection
						port				= new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
						port.SetSocketOption( SocketOptionLevel.IP, SocketOptionName.DontFragment, true );
						port.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.DontLinger, true );
						port.NoDelay		= true;
						port.Blocking		= true;
						// Send blocks for at most 1500 ms before throwing, which Write reports and
						// turns into -1.
						port.SendTimeout	= 1500;
							
						ConnectToRemote();
						OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Idle );	// connected, make sure we show the state correctly

						// A timed-out or refused connect leaves the socket unconnected, so it is
						// closed and IsOpen becomes false.
						if ( !port.Connected )
							Close();
					}
					catch( Exception err ) { Program.PostException( err, true ); }
					}
				else
					Close();
				}
			}

		//---------------------------------------------------------------------
		public void Close()
			{
			if ( port != null )
				{
				try 
					{
					// Errors during shutdown are swallowed so the field is cleared in every case.
					port.Shutdown( SocketShutdown.Both );
					port.Close();
					}
				catch { }
				}

			port				= null;
			}

		//---------------------------------------------------------------------
		public void FlushInput()
			{
			if ( port != null )
				{
				try
					{
					// Reads and discards everything already received, up to 1024 bytes per
					// Receive, until Available reports none.
					while( port.Available > 0 )
						{
						int				bytes		= port.Available;

						if ( bytes > inputTmp.Length )
							bytes							= inputTmp.Length;

						port.Receive( inputTmp, bytes, SocketFlags.None );
						}
					}
				catch( Exception err ) { Program.PostException( err, true ); }
				}
			}

		//---------------------------------------------------------------------
		public bool IsOpen				{ get { return port != null; } }
		
		//---------------------------------------------------------------------
		public bool IsActive			{ get { return isActive; } }

		//---------------------------------------------------------------------
		public int Write( Stream stream )
			{
			int							bytes			= -1;

			if ( port != null )
				{
				// A dropped connection is retried once per Write; if that fails too, -1 is
				// returned.
				if ( !port.Connected )														// try to connect
					ConnectToRemote();

				if ( port.Connected )
					{
					// Stale received bytes are dropped so the next Read returns only data that
					// arrives after this send.
					FlushInput();

					try
						{
						bytes					= 0;
						OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Transmit );

						while( stream.Position < stream.Length )						// write out all the data
							{
							int					len			= (int)( stream.Length - stream.Position );

							len						= len < outputTmp.Length ? len : outputTmp.Length;

							stream.Read( outputTmp, 0, len );

							port.Send( outputTmp, len, SocketFlags.None );
							// Counts the bytes handed to Send; any exception discards the count
							// and returns -1, and the finally block restores Idle either way.
							bytes					+= len;
							}
						}
					catch( Exception err ) 
						{ 
						Program.PostException( err, true );
						bytes					= -1;
						}

					finally
						{ OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Idle ); }
					}
				}

			return bytes;
			}

		//---------------------------------------------------------------------
		public int Read( Stream stream, int count )
			{
			int							read		= -1;

			try 
				{
				// A null socket throws here and is reported and returned as -1, like any other
				// failure.
				if ( port.Connected )
					{
					// Poll takes microseconds, so this waits up to 2 seconds for data; if nothing
					// arrived, Available is 0 and 0 is returned.
					port.Poll( 2000000, SelectMode.SelectRead );
					read					= port.Available;

					if ( read > 0 )
						{
						OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Receive );

						// At most 1024 bytes are taken per call; the rest stays in the socket for
						// the next Read.
						if ( read > inputTmp.Length )
							read				= inputTmp.Length;

						port.Receive( inputTmp, read, SocketFlags.None );
						stream.Write( inputTmp, 0, read );
						}

					OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Idle );
					}
				}
			catch( Exception err ) 
				{
				Program.PostException( err, true );
				read					= -1;
				}

			return read;
			}

		//---------------------------------------------------------------------
		public int Read( Stream stream )
			{
			int							read		= -1;

			try 
				{
				if ( port.Connected )
					{
					// Same 2-second wait as the other Read: the result is capped at 1024 bytes,
					// and 0 means nothing arrived.
					port.Poll( 2000000, SelectMode.SelectRead );
					read					= port.Available;

					if ( read > 0 )
						{
						OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Receive );

						if ( read > inputTmp.Length )
							read				= inputTmp.Length;

						port.Receive( inputTmp, read, SocketFlags.None );
						stream.Write( inputTmp, 0, read );
						}

					OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Idle );
					}
				}
			catch( Exception err ) 
				{
				Program.PostException( err, true );
				read					= -1;
				}

			return read;
			}

		//---------------------------------------------------------------------
		public int BytesToRead
			{
			get 
				{
				// Bytes received but not yet read from the socket, or 0 when no socket exists.
				return port != null ? port.Available : 0;

				}
			}

		//---------------------------------------------------------------------
		public void Dispose()
			{
			Close();
			}

		//---------------------------------------------------------------------
		private bool ConnectToRemote()
			{
			// Returns false without trying if there is no socket or it is already connected.
			if ( port != null && !port.Connected )
				{
				// Resets any earlier connection state before the new attempt; errors there are
				// ignored.
				_disconnet();
				
				isConnecting		= true;

				try
					{
					port.BeginConnect( ipEnd, new AsyncCallback( AsyncConnectCallback ), null ); 

					int				tries		= 0;

					// Each pass alternates the link state between Receive and Transmit for 250 ms
					// each, so the loop gives up after 7 passes, about 3.5 seconds, if the
					// callback has not fired.
					while ( isConnecting )
						{	
						OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Receive );
						System.Threading.Thread.Sleep( 250 );

						OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Transmit );
						System.Threading.Thread.Sleep( 250 );

						if ( ++tries >= 7 ) break;
						}
					}
				catch { }
				
				// A connect still pending when the loop ends makes this return false.
				return port.Connected;
				}
			else
				return false;
			}

		//---------------------------------------------------------------------
		private void AsyncConnectCallback( IAsyncResult asyn )
			{
			// Runs on a thread-pool thread when the connect finishes; a failed connect is
			// swallowed here and shows only as Connected being false.
			try { port.EndConnect( asyn ); }
			catch { }

			isConnecting		= false;
			}

		//---------------------------------------------------------------------
		private static IPEndPoint EndPointFromOptions( string addr, string portTxt )
			{
			// Both the address and the port text are required; otherwise null is returned and Open
			// closes the socket.
			if ( !string.IsNullOrEmpty( addr ) && !string.IsNullOrEmpty( portTxt ) )
				{
				int					port	= 0;

				// Port text that is not a number is reported and replaced with 9670.
				try { port						= int.Parse( portTxt ); }
				catch( Exception err ) { Program.PostException( err, true ); port = 9670; }

				IPAddress			ip		= null;

				try { ip						= IPAddress.Parse( addr ); }		// is it an IP address
				catch( Exception err ) 
					{ 
					//---------------------------------------------------------------------
					// try and look it up
					IPHostEntry		entry	= null;
					// The text is not a literal IP, so it is resolved through DNS and the first
					// IPv4 address is used; a result with only IPv6 addresses counts as not found.
					try { entry						= Dns.GetHostEntry( addr ); }
					catch { }
	
					if ( entry != null )
						ip						= Array.Find( entry.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork );
					// The original parse error is reported only when the lookup also fails, and
					// null is then returned.
					if ( ip == null )
						Program.PostException( err, true );
					}

				if ( ip != null )
					return new IPEndPoint( ip, port );
				}

			return null;
			}

		//---------------------------------------------------------------------
		private void _disconnet()
			{
			if ( port != null )
				{
				try
					{
					// Disconnect(true) lets the socket be reused for the following BeginConnect.
					port.Disconnect( true );
					port.Shutdown( SocketShutdown.Both );
					}
				catch { }
				}
			}
		}
	}
