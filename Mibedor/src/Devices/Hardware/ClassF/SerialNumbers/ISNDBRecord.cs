/*
 * A serial-number record holding the raw and text device UID, board and inventory ids and a
 * validity flag, streamed in two formats, device and database; InitializeForSerialization takes
 * its creation time and enumeration value.
 */
using System;
using System.IO;

namespace Mibedor.Devices.Hardware.ClassF.SerialNumbers
{
	public interface ISNDBRecord
	{
		ushort DeviceStreamSz { get;}
		Byte[] DeviceUIDRaw		{ get;}
		byte BoardID		{ get;}
		uint InventoryID	{ get;}
		string Description	{ get;}
		string PrependCode	{ get;}
		Byte[] MibedorSN		{ get;}
		bool IsValid		{ get;}
		uint Enumeration	{ get;}

		string DeviceUID	{ get;}
		string TimeOf		{ get;}

		void InitializeForSerialization(DateTime timeOfCreate, uint enumValue);
		void WriteToDevice(Stream stream);
		void ReadFromDevice(Stream stream);	
		void WriteToDatabase(Stream stream); 		
		void ReadFromDatabase(Stream stream);
	}
}
