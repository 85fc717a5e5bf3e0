/*
 * Models the serial port setup section: one section-wide byte of packed flags, a plug ID, a
 * network slave address and usage, followed by five port records. The constructor names the five
 * record slots and sets the count to five. Write sets the count to five again before the base
 * class serializes the section. Each record maps typed properties onto one packed 32-bit flag word
 * by field number.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		[InhibitEditorPage]
		class SerialPorts : DeviceSection, IAcanthaIOSerialPorts
		{
			internal const int Sz = 224;

			/// <summary>
			/// Fields in order: modem, cell modem and wireless bits, a 3-bit mode read as 0 to 7
			/// through SP336Mode, and a 2-bit field that no property here uses.
			/// </summary>
			[BitField(1, 1, 1, 3, 2)]
			private DTBitFields<byte> flags;
			private DTByte plugID;
			private DTByte networkSlaveAddress;
			private DTEnum<edbPortUsage> networkSlaveUsage;
			[DeviceArray(typeof(Record), 5, false, false, false), InheritLvlUp]
			private DTArray<ISerialPort> items;

			//IAcanthaIOSerialPorts
			//
			public bool HasModem
			{
				// Any nonzero value reads as true; writes store 0 or 1.
				get => flags[0] != 0 ? true : false;
				set => flags[0] = (uint)(value ? 1 : 0);
			}
			public bool HasCellModem
			{
				get => flags[1] != 0 ? true : false;
				set => flags[1] = (uint)(value ? 1 : 0);
			}
			public bool HasWireless
			{
				get => flags[2] != 0 ? true : false;
				set => flags[2] = (uint)(value ? 1 : 0);
			}
			public uint SP336Mode
			{
				get => flags[3];
				set => flags[3] = value;
			}
			//
			//ISerialPorts
			/////////////////////////////////////////////////////////////////////
			public byte PlugID
			{
				get => plugID.Value;
				set => plugID.Value = value;
			}
			public byte NetworkSlaveAddress
			{
				get => networkSlaveAddress.Value;
				set => networkSlaveAddress.Value = value;
			}
			public edbPortUsage NetworkSlaveUseage
			{
				get => networkSlaveUsage.Value;
				set => networkSlaveUsage.Value = value;
			}
			// TDeviceArray<ISerialPort>
			public TDeviceArray<ISerialPort> Array { get => items; }

			//
			public SerialPorts(IDeviceApplication pIApp) : base(pIApp, 435, SectionCode.Setup_Serial_Port, 30, 0)
			{
				// Names go through GetAbsItem because the slots are set before Count is 5;
				// BeginUpdate and CancelUpdates bracket the setup.
				App.BeginUpdate();
				items.GetAbsItem(0).Name = "Port #1";
				items.GetAbsItem(1).Name = "Port #2";
				items.GetAbsItem(2).Name = "Port #3";
				items.GetAbsItem(3).Name = "Port #4";
				items.GetAbsItem(4).Name = "Modem";
				items.Count = 5;
				App.CancelUpdates();
			}

			public override void Write(System.IO.Stream stream)
			{
				// Count is reset so all five records are serialized, whatever it was changed to.
				items.Count = 5;
				base.Write(stream);
			}

			public override ushort AccessSize(int recordCount)
			{
				// Fixed section size; recordCount does not change it.
				return Sz;
			}

			private class Record : DeviceObject, IAcanthaIOSerialPort
			{
				// dword baudRate; dwords bit flags; byte masterChar, pttOnTime, pttOffTime, timeOut, protocol; SpareBytes 3; dword serviceFlags
				internal const int Sz = 44;
				/// <summary>
				/// These constants are field numbers in the BitField list below, not bit positions;
				/// parity, for example, is field 3, a 2-bit field after three 1-bit ones.
				/// </summary>
				private const int flagField_enabled = 0;
				private const int flagField_rtsEnable = 1;
				private const int flagField_ctsEnable = 2;
				private const int flagField_parity = 3;
				private const int flagField_dataBits = 4;
				private const int flagField_stopBits = 5;
				private const int flagField_oneBitSampling = 6;
				private const int flagField_deEnable = 7;
				private const int flagField_deActiveLo = 8;
				private const int flagField_dataInvert = 9;
				private const int flagField_swapTxRxPins = 10;
				private const int flagField_msbFirst = 11;
				private const int flagField_autoBaudEnable = 12;
				private const int flagField_autoBaudMode = 31;
				private const int flagField_rxLevelInvert = 14;
				private const int flagField_txLevelInvert = 15;
				private const int flagField_charMatch = 16;
				private const int flagField_master = 17;
				private const int flagField_allowUnreq = 18;
				private const int flagField_framingASCII = 19;
				private const int flagField_framingRTU = 20;
				private const int flagField_lineBreak = 21;
				private const int flagField_idleLine = 22;
				private const int flagField_usage = 23;
				[FieldSize(2, 12)]
				private DTANSIString name;
				private DTUInt32 baudRate;// <dword baudRate

				/// <summary>
				/// <para>'<c>dword flags</c>'</para>
				/// <para><c>byte enabled: 1, rts: 1, cts: 1, parity: 2, dataBits: 2, stopBits: 2,</c></para>
				/// <para><c>oneBitSamp: 1, deEnable: 1, deActiveLo: 1, dataInvert: 1,</c></para>
				///	<para><c>swapTxRxPins: 1, msbFirst: 1, autoBaudEnable: 1, autoBaudMode: 2, rxLevelInvert: 1,</c></para>
				/// <para><c>txLevelInvert: 1, charMatch: 1, master: 1, allowUnreq: 1,</c></para>
				/// <para><c>framingASCII: 1, framingRTU: 1, lineBreak: 1, idleLine: 1, usage: 2;</c></para>
				/// <para><c>usage: 0 = UserModbus, 1 = Sim2251_GPA, 2 = Sim2251_ISO, 3 = Application</c></para>
				/// </summary>
				[BitField(1, 1, 1, 2, 2, 2, 1, 1, 1, 1, 1, 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2)]
				private DTBitFields<uint> flags;// <dword flags
				private DTByte matchCharcter;// <byte masterChar
				private DTByte pttOnTime;// <byte pttOnTime
				private DTByte pttOffTime;// <byte pttOffTime
				private DTByte characterTimeout;// <byte timeOut
				private DTByte epProtocol;// <byte protocol
				[FieldSize(1, 3)]
				private DTBytes spare;// <void spareBytes[3]
				private DTUInt32 serviceFlags;// <dword serviceFlags
				//

				[StringLength(12)]
				public string Name { get => name.Value; set => name.Value = value; }// .serialPort
				public uint BaudRate
				{
					get => baudRate.Value;
					set => baudRate.Value = value;
				}
				public bool IsEnabled
				{
					// Reads and writes field 0 directly, the same field as flagField_enabled.
					get => flags[0] != 0;
					set => flags[0] = (uint)(value == false ? 0 : 1);
				}
				public bool IsAscii
				{
					get => flags[flagField_framingASCII] != 0;
					set
					{
						// ASCII and RTU framing exclude each other: setting one true clears the
						// other, while setting one false clears only itself, so both can be 0.
						if (value)
						{
							flags[flagField_framingRTU] = 0;
							flags[flagField_framingASCII] = 1;
						}
						else
							flags[flagField_framingASCII] = 0;
					}
				}
				public bool IsRTU
				{
					get => flags[flagField_framingRTU] != 0;
					set
					{
						if (value)
						{
							flags[flagField_framingASCII] = 0;
							flags[flagField_framingRTU] = 1;
						}
						else
							flags[flagField_framingRTU] = 0;
					}
				}
				public bool IsSim2251
				{
					// Usage values 1 and 2 both count as Sim2251.
					get => flags[flagField_usage] == 1 || flags[flagField_usage] == 2;
					set { }
				}
				public bool IsAppMasterRx
				{
					get => flags[flagField_usage] == 3;
					set { }
				}
				public bool IsAppMasterTx
				{
					get => flags[flagField_usage] == 3;
					set { }
				}
				public bool IsRemoteDisplay
				{
					get => false;
					set { }
				}


				public edbParityType Parity
				{
					get
					{
						// Field values are 0 none, 1 odd and 2 even; a stored 3 reads as None.
						// Setting an enum value outside these three leaves the field unchanged.
						switch (flags[flagField_parity])
						{
						case 1: return edbParityType.Odd;
						case 2: return edbParityType.Even;
						default: return edbParityType.None;
						}
					}
					set
					{
						switch (value)
						{
						case edbParityType.None: flags[flagField_parity] = 0; break;
						case edbParityType.Odd: flags[flagField_parity] = 1; break;
						case edbParityType.Even: flags[flagField_parity] = 2; break;
						}
					}
				}	// .parity
				public bool StopBits2
				{
					// Two stop bits is field value 3; the setter writes 1 or 3, and a stored 2
					// reads as false.
					get => flags[flagField_stopBits] == 3;
					set => flags[flagField_stopBits] = (uint)(value == false ? 1 : 3); // There is no 0 stop bit setting
				}

				public edbPortUsage PortUsage
				{
					get
					{
						// Field value 0 and anything unmatched read as UserModbus; the 2-bit field
						// holds 0 to 3, and the setter leaves it unchanged for enum values it does
						// not list.
						switch (flags[flagField_usage])
						{
						default:
							return edbPortUsage.UserModbus;
						case 1:
							return edbPortUsage.Sim2251_GPA;
						case 2:
							return edbPortUsage.Sim2251_ISO;
						case 3:
							return edbPortUsage.Application;
						}
					}
					set
					{
						switch (value)
						{
						case edbPortUsage.UserModbus:
							flags[flagField_usage] = 0;
							break;
						case edbPortUsage.Sim2251_GPA:
							flags[flagField_usage] = 1;
							break;
						case edbPortUsage.Sim2251_ISO:
							flags[flagField_usage] = 2;
							break;
						case edbPortUsage.Application:
							flags[flagField_usage] = 3;
							break;
						}
					}
				}

				/// <summary>
				/// The ushort is passed to Translate on the one-byte field that holds masterChar.
				/// </summary>
				public ushort SlaveAddress { get => matchCharcter.Value; set => matchCharcter.Translate(value); }	// .masterChar
				public byte PttOnTime { get => pttOnTime.Value; set => pttOnTime.Value = value; }// .pttOnTime
				public byte PttOffTime { get => pttOffTime.Value; set => pttOffTime.Value = value; }// .pttOffTime

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
				}// ctor

				public override void Validate()
				{
					base.Validate();
				}

				public override void Read(System.IO.Stream stream)
				{
					base.Read(stream);
				}// Read

				public override void Write(System.IO.Stream stream)
				{
					base.Write(stream);
				}// Write

				public override string ObjectName
				{
					get
					{
						return string.Format("Serial Port:{0} @ {1} - {2}", Name, baudRate, IsEnabled ? "Enabled" : "Disabled");
					}
				}// ObjectName

				public override string ToString()
				{
					return ObjectName;
				}// ToString

			}// Record
		}
	}
}
