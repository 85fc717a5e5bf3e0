/*
 * Drives a Bluetooth link through a serial port. The first comma-separated entry of the name
 * selects the port, and Serial's static Setup and SetActive create, configure and open it on
 * demand. Write sends a Stream in chunks of up to 1024 bytes and sets the application layer link
 * state to Transmit, then back to Idle. Both Read overloads ask LayerSession how many bytes to
 * take before copying them from the port into the stream.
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
	class Bluetooth : IDeviceManager 
		{
		private string					portOptions;
		private string[]				pNames;
		private SerialPort				port					= null;
		private bool					isActive				= false;
		private byte[]					outputTmp				= new byte[1024];
		private byte[]					inputTmp				= new byte[1024];


		public Bluetooth( string name, string options )
			{
			// The name may hold comma-separated entries; the port is created for the first one, so
			// a name "A,B" opens port "A".
			pNames							= name.Split( ',' );
			portOptions						= options;
			port							= Serial.Setup( port, pNames[0], options );
			}

		public DeviceManagerType DType		{ get { return DeviceManagerType.BlueTooth; } }
		
		public string Settings
			{
			set
				{
				portOptions					= value;
				// Reapplies the options to the existing port, or builds a new one if Close has
				// cleared it.
				port						= Serial.Setup( port, pNames[0], portOptions );
				}

			get { return portOptions; }
			}

		public void Open()
			{
			if ( port != null )
				try { port.Open(); }
				catch( Exception err ) { Program.PostException( err, true ); }
			}

		public void Close()
			{
			if ( port != null )
				try { port.Close(); }
				catch( Exception err ) { Program.PostException( err, true ); }

			// Because the port is cleared, a later Open does nothing until Settings is assigned
			// again.
			port						= null;
			}

		public void FlushInput()
			{
			if ( port != null ) port.DiscardInBuffer();
			}

		public bool IsOpen					{ get { return port != null ? port.IsOpen : false; } }
		public bool IsActive				{ get { return isActive; } }

		public int Write( System.IO.Stream stream )
			{
			int								bytes				= -1;
			
			// SetActive opens the port on first use; if there is no port or opening fails, nothing
			// is sent and -1 is returned.
			isActive						= Serial.SetActive( port );

			if ( isActive )
				{
				OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Transmit );

				while( stream.Position < stream.Length )
					{
					int						len					= (int)( stream.Length - stream.Position );

					len						= len < outputTmp.Length ? len : outputTmp.Length;

					stream.Read( outputTmp, 0, len );

					try { port.Write( outputTmp, 0, len ); }
					catch( Exception err ) { Program.PostException( err, true ); }
					}

				// The result is the stream's final position, which equals the bytes sent only when
				// the stream started at 0.
				bytes						= (int)stream.Position;

				OSIApplicationLayer.SetLinkState( OSIApplicationLayer.LinkState.Idle );
				}

			isActive						= false;

			return bytes;
			}

		public int Read( System.IO.Stream stream, int count )
			{
			int								bytes				= -1;

			isActive						= Serial.SetActive( port );

			if ( isActive )
				{
				// LayerSession decides how many bytes to take for the requested count; a result of
				// zero or less skips the port read and is returned as is.
				bytes						= LayerSession.WaitForRxByteCount( count, this );

				if ( bytes > 0 )
					{
					bytes = port.Read( inputTmp, 0, bytes );

					stream.Write( inputTmp, 0, bytes );
					}
				}

			return bytes;
			}

		public int Read( System.IO.Stream stream )
			{
			int								bytes				= -1;

			isActive						= Serial.SetActive( port );

			if ( isActive )
				{	
				bytes						= LayerSession.WaitForRxBytes( inputTmp.Length, this );

				if ( bytes > 0 )
					{
					bytes = port.Read( inputTmp, 0, bytes );

					stream.Write( inputTmp, 0, bytes );
					}
				}

			isActive						= false;

			return bytes;
			}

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

		public void Dispose()
			{
			Close();
			}

		}
	}
