using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
	//
	// Writes the configuration of the application back to the device.
	//
	// 1) Reset the IAP and write the configuration sections
	// 2) Force a flash of the device parameters
	//

	internal class ConfigWriter
	{
		//
		// Read Only Single Device ID Key
		//
		private static CommIOTask[] _devIdRead = new CommIOTask[]
		{
			new CommIOTask( "Reading Device ID", DeviceCore.CreateKey( OSAccessCode.Application_Identification, 0 ), (ushort)48, 0 )
		};

		//
		// IDeviceApplication Type
		//
		private IDeviceApplication iApp;
		private OnConfigActionComplete _callback;

		//
		// Packed Communication Stream
		//
		private MemoryStream stream = new MemoryStream();

		//
		// Tasks Used For Packing Streams
		//
		private List<CommIOTask> togo = null;

		public ConfigWriter( IDeviceApplication pIApp )
		{
			iApp = pIApp;
		}

		//
		// Read the Device ID, then write the configuration
		//
		public void Execute( OnConfigActionComplete callback )
		{
			//
			// Start Loading
			//
			_callback = callback;

			//
			// Execute
			//
			XPlatformInterconnect.Execute( iApp.Link, _devIdRead, null, new CommOnCompleteJob( _onAppDiscovery ) );
		}

		private void _onAppDiscovery( CommResponseCode code, CommStreamInfo[] list, object asyncObj )
		{
			//
			// If Success
			//
			if ( code == CommResponseCode.Success )
			{
				// The identity reply is read in order as a Guid then 32 characters, matching the
				// 48 bytes requested by the ID task.
				Guid type = Serialization.ReadGuid( list[0].Stream );
				char[] sn = Serialization.ReadChars( list[0].Stream, 32 );

				//
				// Create Device Info
				//
				Discovery info = new Discovery( list[0].Link, type, sn );

				//
				// Compare
				//
				if ( !iApp.DiscoveryInfo.Equals( info ) )
				{
#pragma warning disable 0618
					//
					// Wrong Device
					//
					_callback( null, Language.Desc( 500 ), Language.Name( 501, iApp ) );
#pragma warning restore 0618
				}
				else
				{
					// Reuse one buffer for the reset payload and later the checksum table;
					// truncating keeps stale bytes from the previous write out of the next packet.
					stream.SetLength( 0 ); //Fast Flush
					uint key = DeviceCore.CreateKey( OSAccessCode.OS_Id, 0 );

					// The reset key and the checksum table both begin with this same word, so the
					// two payloads must stay in step.
					Serialization.Write( 19513365u, stream );
					// The reset is written before any section is queued, so the programming area
					// is cleared ahead of the configuration tasks.
					XPlatformInterconnect.Write( iApp.Link, "Resetting IAP", key, stream, null );

					//
					// Build a List of Packed Stream
					//
					togo = new List<CommIOTask>();

					//
					// Configuration
					//
					IDeviceSection[] collection = iApp.ToArray();

					//
					// Write Configuration List
					//
					for ( int i = 0; i < collection.Length; i++ )
					{
						//
						// Filter Current .Conf and .Parm Data Into Packed 32 Bit Stream
						//
						if ( Constants.IsConfiguration( (OSAccessCode)collection[i].NativeCode ) )
						{
							if ( collection[i].SectionID == SectionCode.Archive_Calibration_Tables )
							{
								togo.Add( _buildTask( collection[i] ) );
							}
							else
							{
								togo.Add( _buildTask( collection[i] ) );
							}
						}
					}

					//
					// Write Configuration List
					//
					XPlatformInterconnect.Execute( iApp.Link, togo, null, new CommOnCompleteJob( _onCfgWritten ) );
				}
			}
			else
			{
#pragma warning disable 0618
				// A failed identity read reports the same messages as a failed write.
				_callback( null, Language.Name( 308, iApp ), Language.Name( 309, iApp ) );
#pragma warning restore 0618
			}
		}

		//
		// After Configuration Write
		//
		private void _onCfgWritten( CommResponseCode code, CommStreamInfo[] list, object asyncObj )
		{
			//
			// Configuration Write Success
			//
			if ( code == CommResponseCode.Success )
			{
				//
				// Clear Buffer
				//
				stream.SetLength( 0 );

				//
				// Write Application Children
				//
				Serialization.Write( 19513365u, stream );
				// Count is sent as Count minus one in a single byte, so an empty list wraps to 255
				// and more than 256 tasks would truncate.
				Serialization.Write( (byte)( togo.Count - 1 ), stream );

				//
				// Write Configuration List
				//
				for ( int i = 0; i < togo.Count; i++ )
				{
					//
					// Filter Current .Conf and .Parm Data Into Packed 32 Bit Stream
					//
					if ( togo[i].Code != 65u )
					{
						//
						// Rewind Buffer
						//
						togo[i].Stream.Seek( 0, SeekOrigin.Begin );

						//
						// To Packed Stream
						//
						Serialization.Write( (byte)togo[i].Code, stream );
						// Length is narrowed to 16 bits; a section stream longer than 65535 bytes
						// would report a wrapped size.
						Serialization.Write( (ushort)togo[i].Stream.Length, stream );
						// Each entry is code, length and CRC32 of the section bytes, rewound first
						// because writing the section left its position at the end.
						uint crc = Serialization.CRC32OnBuffer( togo[i].Stream, togo[i].Length );
						Serialization.Write( crc, stream );
					}
				}

				//
				// Write Force Flash of Device Parameters
				//
				uint forceKey = DeviceCore.CreateKey( OSAccessCode.OS_Force_Flash, 0 );
				// The force flash goes out only after every section write has succeeded; the reply
				// decides the final callback.
				XPlatformInterconnect.Write( iApp.Link, "Resetting Parameters", forceKey, stream, new CommOnReceiveData( _onWriteComplete ) );
			}
			else
			{
#pragma warning disable 0618
				//
				// Fail
				//
				_callback( null, Language.Name( 308, iApp ), Language.Name( 309, iApp ) );
#pragma warning restore 0618
			}

			//
			// Done
			//
			togo = null;
		}

		//
		// Complete
		//
		private void _onWriteComplete( CommResponseCode code, System.IO.Stream stream, object asyncObj )
		{
			// Only ErrorFunction gets its own message; every other non-success code is reported as
			// a communication failure.
			switch ( code )
			{
				//
				// Failed
				//
				case CommResponseCode.ErrorFunction:
#pragma warning disable 0618
					_callback( null, Language.Desc( 501, iApp ), Language.Name( 501, iApp ) );
#pragma warning restore 0618
					break;

				//
				// Success
				//
				case CommResponseCode.Success:
#pragma warning disable 0618
					_callback( iApp, null, null );
#pragma warning restore 0618
					break;

				//
				// Communication Failure
				//
				case CommResponseCode.Unknown:
				case CommResponseCode.NoResponse:
				case CommResponseCode.InvalidObject:
				case CommResponseCode.InvalidPort:
				default:
#pragma warning disable 0618
					_callback( null, Language.Name( 308, iApp ), Language.Name( 309, iApp ) );
#pragma warning restore 0618
					break;
			}
		}

		//
		// Packing Utility
		//
		private static CommIOTask _buildTask( IDeviceSection iSec )
		{
			MemoryStream stream = new MemoryStream();
			iSec.Write( stream );

			// The task code comes from the section's native code, which the checksum table later
			// writes as one byte.
			return new CommIOTask( iSec.ToString(), iSec.BaseKey, stream, iSec.NativeCode );
		}
	}
}
