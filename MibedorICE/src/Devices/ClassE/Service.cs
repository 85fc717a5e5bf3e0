/*
 * Handles Class E devices: it runs discovery reads, recognises kernel ID text, creates device
 * links, starts hex programming and looks up timed event tables. Discovery sends two IO tasks
 * through CommAPI, and _onDiscoveryRead then reports the resolved device through the caller's
 * callback. Kernel ID text containing deviceKernelTextID is parsed by link into a name, a
 * major.minor.debug version and a trailing hardware string. Each link writes 9-byte request
 * headers that carry a rolling packet ID. It also holds static packers: _compress2 and
 * _decompress2 share one ranked prefix-code layout, and _compress1 and _decompress1 use 2-bit
 * codes.
 */
using System;

using Mibedor.ICE;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.UserForms.Dialogs;

using System.IO;
using System.Collections.Generic;




namespace Mibedor.ICE.Devices.ClassE
{
	//====================================================================================
	//====================================================================================
	// Service Class Definition
	//====================================================================================
	//====================================================================================
	internal sealed class Service
	{
		//====================================================================================
		// Name, UID
		//====================================================================================
		public const string Name                            = "ARM OS Based Device Applicaions (Class E)";
		public const string UID                             = "F4239A9A-B175-4ABF-BEE6-34C9B8AA47B2";
		//====================================================================================
		// Class E Device Details
		//====================================================================================
		const ushort _overHeadSize                          = 9;
		const ushort _checkSumSize                          = 2;
		internal const ushort _maxPacketSize                = 256;
		/// <summary>
		/// Matched as a substring by IsValidKernelID, TryGetDeviceLink and _parse, so it may sit
		/// anywhere in the source text.
		/// </summary>
		internal const string deviceKernelTextID            =	"Mibedor ARM OSX1 Version ";



		//====================================================================================
		// PostDiscoveryQuery()
		//====================================================================================
		static CommAPI.IOTask[] _devIdRead = new CommAPI.IOTask[]
		{
			new CommAPI.IOTask("Reading Application ID",
                            DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0),
                            48,
                            0),
				//	-----------------------------------------------------------------------------------------------------------------------
			new CommAPI.IOTask("Reading Serial #",
                            DeviceCore.CreateKey(OSAccessCode.HW_On_Board_UID, 0),
                            10,
                            1)
		};
		/// <summary>
		/// Runs both _devIdRead tasks on the link. The caller's delegate travels as the async
		/// object and is invoked later from _onDiscoveryRead, not here.
		/// </summary>
		public static void PostDiscoveryQuery(IDeviceLink iLink, Devices.Service.OnDiscoveryFound callback)
		{
			CommAPI.Execute(iLink, _devIdRead, callback, _onDiscoveryRead);
		}



		//====================================================================================
		// GetOSQuery()
		//====================================================================================
		public static MemoryStream GetOSQuery(byte globalAddress)
		{
			// Builds an 8-byte read request: global address, read code, 4-byte key, then the byte
			// count 64. Unlike _initAccess, it writes no packet ID byte and does not clear a
			// stream first.
			uint    key   = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
			ushort  bytes = 64;
			MemoryStream stream = new MemoryStream();

			stream.WriteByte(globalAddress);
			stream.WriteByte(10);  // labels class E packet
			// The key goes most significant byte first; e.g. key 0x12345678 is written as 12 34 56
			// 78.
			stream.WriteByte((byte)(key >> 24));
			stream.WriteByte((byte)(key >> 16));
			stream.WriteByte((byte)(key >> 8));
			stream.WriteByte((byte)(key));
			// The count is big-endian too, so 64 is written as 00 40.
			stream.WriteByte((byte)(bytes >> 8));
			stream.WriteByte((byte)(bytes));
			return stream;
		}



		//====================================================================================
		// IsValidKernelID()
		//====================================================================================
		public static bool IsValidKernelID(MemoryStream stream)
		{
			// Turns the stream into text with Misc.StreamToString, then applies the substring test
			// below.
			return IsValidKernelID(Misc.StreamToString(stream));
		}
		public static bool IsValidKernelID(string str)
		{
			// True when the ID text appears anywhere in str, not only at its start. A null str
			// throws rather than returning false.
			return (str.IndexOf(deviceKernelTextID) >= 0);
		}



		//====================================================================================
		// GetDeviceLink()
		//====================================================================================
		public static IDeviceLink GetDeviceLink()
		{
			// Parsing the bare ID text leaves nothing after it. The link therefore gets its name,
			// but major, minor and debug stay 0 and HardwareVersion stays null.
			return new link(deviceKernelTextID);
		}



		//====================================================================================
		// TryGetDeviceLink()
		//====================================================================================
		public static IDeviceLink TryGetDeviceLink(string str)
		{
			// Returns null instead of throwing when the ID text is absent. Otherwise the whole
			// string, including any text before the ID, becomes TextFromSource.
			if (str.IndexOf(deviceKernelTextID) >= 0) return new link(str); else return null;
		}



		//====================================================================================
		// ProgramDevice
		//====================================================================================
		public static void ProgramDevice(IDeviceLink iLink, DialogHexBurner dlg, System.Windows.Forms.Form parent)
		{
			// The HexWriter instance is not kept by this method.
			new HexWriter(iLink, dlg, parent);
		}



		//====================================================================================
		// GetTimedEvents()
		//====================================================================================
		public static ITimedEventTable GetTimedEvents(AnalysisReportGroup rpt)
		{
			// Both lookups use as, so a missing or differently typed section gives null rather
			// than an exception.
			ITimedEventTables tet = rpt.TimedEventTable as ITimedEventTables;
			IHybridAnalyses   ana = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
			if (ana != null && tet != null)
			{
				// The report's calibration table ID picks the analysis, and its EventTableIndex
				// then picks the timed event table. A null analysis ends in null.
				IHybridAnalysis a = ana.Array[rpt.Results.CalibrationTableID];
				if (a != null) return tet.Array[a.EventTableIndex];
			}
			return null;
		}



		//====================================================================================
		// _onDiscoveryRead() - local callback
		//====================================================================================
		static void _onDiscoveryRead(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
		{
			// The caller's OnDiscoveryFound delegate arrives here as asyncObj from
			// PostDiscoveryQuery. If no delegate came through, the result is dropped.
			Devices.Service.OnDiscoveryFound callback = asyncObj as Devices.Service.OnDiscoveryFound;
			if (callback != null)
			{
				if (code == CommAPI.ResponseCode.Success)
				{
					// The GUID and then 32 serial characters are read in order from the first
					// response stream.
					Guid gApp  = Serialization.ReadGuid(list[0].Stream);
					char[] cSrl = Serialization.ReadChars(list[0].Stream, 32);
					Discovery device = new Discovery(list[0].Link, gApp, cSrl);
					//	-----------------------------------------------------------------------------------------------------------------------
					Discovery d = Devices.Service.GetClassDiscovery(device);
					if (d != null)
					{
						device = new Discovery(list[0].Link, d.ApplicationTitle, gApp, device.ApplicationRevisionCode, cSrl);
						// Success passes a null message. Each failure passes a text message, and
						// the no-response case also passes a null device.
						callback(device, null);
					}
					else callback(device, "Applicaiton type not supported");
				}
				else callback(null, "No response from device");
			}
		}







		//==================================================================================
		// Static Device Link Ojbect
		//==================================================================================
		//    _parse()
		//----------------------------------------------------------------------------------
		//    Constructor
		//==================================================================================
		public class link : IDeviceLink
		{
			/// <summary>
			/// Copy of the constructor's full input, kept even when parsing fails.
			/// </summary>
			private string textFromSource;
			private string name;
			private int    major;
			private int    minor;
			/// <summary>
			/// major, minor and debug come from the dotted version after the ID text. They stay 0
			/// when the version has fewer than three parts.
			/// </summary>
			private int    debug;
			/// <summary>
			/// Text from the first control character or '&lt;' after the version; empty when
			/// neither occurs.
			/// </summary>
			private string hardwareVersion;
			/// <summary>
			/// Last packet ID handed out. It starts at 0, so the first header carries 1.
			/// </summary>
			private byte   packetID;

			public link(string str)
			{
				// Errors inside _parse's try block go to Program.PostException rather than being
				// thrown, so any field not reached keeps its default.
				_parse(str, this);
			}





			//===========================================================================
			#region Standard
			//===========================================================================

			public DeviceClass Class
			{
				get { return DeviceClass.ClassE; }
			}
			public string TextFromSource
			{
				get { return textFromSource; }
			}
			public string Name
			{
				get { return name; }
			}
			public int Major
			{
				get { return major; }
			}
			public int Minor
			{
				get { return minor; }
			}
			public int Debug
			{
				get { return debug; }
			}
			public string HardwareVersion
			{
				get { return hardwareVersion; }
			}
			public ushort MaxPacketSize
			{
				get { return _maxPacketSize; }
			}
			public int OverheadSize
			{
				get { return _overHeadSize; }
			}
			public byte PacketID
			{
				get { return packetID; }
			}

			#endregion

			//===========================================================================
			#region Initialization
			//===========================================================================
			//	InitializeForRead(MemoryStream stream, address, uint key, ushort count)
			//---------------------------------------------------------------------------
			public void InitializeForRead(MemoryStream stream, byte address, uint key, ushort count)
			{
				// Reads use code 10, the same code that GetOSQuery writes and VerifyReadData
				// checks.
				_initAccess(stream, address, 10, key, count);
			}



			//============================================================================
			//	InitializeForWrite()
			//----------------------------------------------------------------------------
			public void InitializeForWrite(MemoryStream stream, byte address, uint key, ushort count, bool isCompressed)
			{
				// Writes use code 9 in the header byte that follows the address.
				_initAccess(stream, address, 9, key, count);
			}
			
			
			
			//============================================================================
			//	_initAccess()
			//----------------------------------------------------------------------------
			protected void _initAccess(MemoryStream stream, byte address, byte code, uint key, ushort count)
			{
				// Clearing first keeps the header at offset 0 when the same stream is reused for
				// several packets.
				stream.SetLength(0);
				stream.WriteByte(address);
				stream.WriteByte(code);
				stream.WriteByte((byte)(key >> 24));
				stream.WriteByte((byte)(key >> 16));
				stream.WriteByte((byte)(key >> 8));
				stream.WriteByte((byte)key);
				// The count is big-endian; e.g. 300 becomes 01 2C.
				stream.WriteByte((byte)(count >> 8));
				stream.WriteByte((byte)count);
				// The pre-increment gives each header a new ID, and the byte wraps from 255 to 0
				// under unchecked arithmetic. Reads and writes share this counter, so IDs follow
				// call order across both.
				stream.WriteByte(++packetID);
			}

			#endregion

			//===========================================================================
			#region Compare
			//===========================================================================
			public int Compare(IDeviceLink iLink)
			{
				// Returns 1 only when the names match and this link's version is strictly newer,
				// comparing major, then minor, then debug. Every other case returns -1, including
				// equal versions, and 0 is never returned. E.g. 1.3.0 against 1.2.9 gives 1, but
				// 1.3.0 against 1.3.0 gives -1.
				if (Name != iLink.Name)       return -1;
				if (major > iLink.Major)      return  1;
				if (major == iLink.Major)
				{
					if (minor > iLink.Minor)    return 1;
					if (minor == iLink.Minor)
					{
						if (debug > iLink.Debug)    return 1;
					}
				}
				return -1;
			}
			#endregion

			//===========================================================================
			#region Compress & Decompress
			//===========================================================================
			//	HasCompressedData()
			//---------------------------------------------------------------------------
			public bool HasCompressedData(MemoryStream stream)
			{
				// Reports the top bit of the byte at offset 6. This leaves the stream positioned
				// at offset 7, so a caller that reads afterwards must seek again.
				stream.Seek(6, SeekOrigin.Begin);
				byte attributes = (byte)stream.ReadByte();
				return ((attributes & 0x80) != 0);
			}
			
			
			
			//	Compress() - compress into buffer
			//---------------------------------------------------------------------------
			public ushort Compress(byte[] buffer, ushort incount, out ushort outcount)
			{
				// Packs nothing: outcount echoes incount and 0 is returned. That is the same pair
				// _compress2 gives when packing does not pay off.
				outcount = incount;
				return 0;
			}
			#endregion;

			//==========================================================================
			// VerifyReadData()
			//--------------------------------------------------------------------------
			public bool VerifyReadData(MemoryStream stream, byte address, uint key, ushort count)
			{
				// GetBuffer exposes the stream's backing array, so bytes are checked at absolute
				// offsets whatever the current position is. Offsets 0 to 7 must match the read
				// layout _initAccess writes; the packet ID at offset 8 is not compared.
				byte[] cmp = stream.GetBuffer();
				if (cmp[0] != address)  return false;
				if (cmp[1] != 10)       return false;  // labels class E packet
				if (cmp[2] != (byte)(key >> 24)) return false;
				if (cmp[3] != (byte)(key >> 16)) return false;
				if (cmp[4] != (byte)(key >>  8)) return false;
				if (cmp[5] != (byte)(key))       return false;
				if (cmp[6] != (byte)(count >> 8)) return false;
				if (cmp[7] != (byte)(count))      return false;
				return true;
			}





			//===========================================================================
			#region _parse()
			//===========================================================================
			private static void _parse(string str, link l)
			{
				// The copy is stored before any parsing, so TextFromSource survives a failure
				// below.
				l.textFromSource = new string(str.ToCharArray());
				try
				{
					// Example: "Mibedor GRB Version 1.3.0<0x01>"
					//
					// 01) find the first sub string in the kernel ID text...
					//							 "Mibedor GRB Version 1.3.0<0x01>"
					//                             |          |
					int ndx = str.IndexOf(deviceKernelTextID);  //	 Index
					// Drops " Version " (9 characters) from the 25-character ID, so name is the
					// first 16 characters, e.g. "Mibedor ARM OSX1".
					l.name  = str.Substring(ndx, deviceKernelTextID.Length - 9);
					// From here on, str holds only the text after the ID, e.g. "1.3.0<0x01>".
					str     = str.Substring(ndx + deviceKernelTextID.Length);
					//
					//
					if (str.Length > 0)
					{
						// The scan starts at index 1, so the first character always counts as part
						// of the version. ndx stops at the first control character or '<', or at
						// str.Length if there is none; for "1.3.0<0x01>" it stops at 5.
						ndx = 0;
						while (++ndx < str.Length)
						{
							if (Char.IsControl(str[ndx]) || str[ndx] == '<')
							{
								break;
							}
						}
						// E.g. "<0x01>". The result is empty when no terminator was found.
						l.hardwareVersion = str.Substring(ndx);
						// Splitting on '.' and NUL gives "1", "3", "0" here. Any fourth part is
						// ignored.
						string[] vers = str.Substring(0, ndx).Split('.', '\0');
						// With fewer than three parts the version stays 0.0.0. A non-numeric part
						// makes int.Parse throw, leaving the parts before it assigned.
						if (vers.Length > 2)
						{
							l.major = int.Parse(vers[0]);
							l.minor = int.Parse(vers[1]);
							l.debug = int.Parse(vers[2]);
						}
						//
					}
				}
				catch (Exception e)
				{
					// Also reached when the ID is missing: IndexOf then returns -1 and Substring
					// throws, so name and version stay unset.
					Program.PostException(e, true);
				}
			}
			#endregion







			//===========================================================================
			#region _Compress2()
			//===========================================================================
			//	_compress2() - compress into inbuf
			//---------------------------------------------------------------------------
			public static ushort _compress2(byte[] inbuf, ushort incount, out ushort outcount)
			{
				// Packs inbuf in place as: a 2-byte little-endian count of input bytes consumed, a
				// header byte, one code byte per rank, a value table, then an MSB-first bit
				// stream. Each symbol starts with its rank in unary, rank zeros then a 1, so the
				// most frequent instruction costs one prefix bit. Returns the packed length, with
				// outcount set to the input bytes left unencoded. Returns 0, with outcount equal
				// to incount, when the packed form would not be shorter.
				uint maxCountValue, tmpCount;
				uint best1Combo, best2Combo, best3Combo, best4Combo, best5Combo;
				uint best6Combo, best7Combo;
				// Per-value counts that leave out bytes inside runs, since runs are coded
				// separately.
				ushort[] countTable = new ushort[256];
				// Holds two entries per run of 4 or more equal bytes: the start index, then
				// (length << 16) | value. Later the run rank is OR'd into bits 8-15 of that second
				// entry.
				List<uint> consecList = new List<uint>();
				// Ends as (code, combo) pairs in rank order. A pair's index is the unary prefix
				// length its symbol gets.
				List<uint> comprsList = new List<uint>();
				// Maps each byte value to the rank that encodes it. For the pair's first byte, the
				// low nibble holds the pair rank and the high nibble the fallback rank.
				byte[] instList = new byte[256];
				byte[] tmpBuf = new byte[256];
				outcount = incount;

				//----------------------------------------------
				//   01) count each value
				//----------------------------------------------
				for (int i = 0; i < countTable.Length; i++) countTable[i] = 0;
				ushort consecCnt = 0;
				ushort startConsecIndex = 0;
				byte value = inbuf[0];
				// Setting previous one above the first byte makes the first iteration open a new
				// run rather than extend one that does not exist.
				byte previous = (byte)(value + 1);
				for (ushort i = 0; i < incount; i++)
				{
					value = inbuf[i];
					countTable[(int)value]++;
					if (value != previous)
					{
						// A run closes when the value changes. E.g. 7 7 7 7 7 3 stores start 0 and
						// (5 << 16) | 7, and takes 5 off countTable[7]. Runs of 3 or fewer stay
						// counted as ordinary bytes.
						if (consecCnt >= 4)
						{
							consecList.Add(startConsecIndex);
							consecList.Add( ((uint)consecCnt << 16) | previous );
							countTable[previous] -= consecCnt;
						}
						previous = value;
						consecCnt = 1;
						startConsecIndex = i;
					}
					else ++consecCnt;
				}
				// Closes a run still open at the end of the input, which the loop never sees
				// change.
				if (consecCnt >= 4)
				{
					consecList.Add(startConsecIndex);
					consecList.Add( ((uint)consecCnt << 16) | previous );
					countTable[previous] -= consecCnt;
				}


				//----------------------------------------------
				//   02) sort the table
				//----------------------------------------------
				best1Combo = best2Combo = best3Combo = best4Combo = best5Combo = 0;
				best6Combo = best7Combo = 0;
				uint tmpValue = 0;
				for (uint i = 0; i < countTable.Length; i++)
				{
					tmpCount = countTable[i];
					if (tmpCount > 0)
					{
						if (tmpCount > (best1Combo >> 16))
						{
							best7Combo = best6Combo;
							best6Combo = best5Combo;
							best5Combo = best4Combo;
							best4Combo = best3Combo;
							best3Combo = best2Combo;
							best2Combo = best1Combo;
							best1Combo = (tmpCount << 16) | tmpValue;
						}
						else if (tmpCount > (best2Combo >> 16))
						{
							best7Combo = best6Combo;
							best6Combo = best5Combo;
							best5Combo = best4Combo;
							best4Combo = best3Combo;
							best3Combo = best2Combo;
							best2Combo = (tmpCount << 16) | tmpValue;
						}
						else if (tmpCount > (best3Combo >> 16))
						{
							best7Combo = best6Combo;
							best6Combo = best5Combo;
							best5Combo = best4Combo;
							best4Combo = best3Combo;
							best3Combo = (tmpCount << 16) | tmpValue;
						}
						else if (tmpCount > (best4Combo >> 16))
						{
							best7Combo = best6Combo;
							best6Combo = best5Combo;
							best5Combo = best4Combo;
							best4Combo = (tmpCount << 16) | tmpValue;
						}
						else if (tmpCount > (best5Combo >> 16))
						{
							best7Combo = best6Combo;
							best6Combo = best5Combo;
							best5Combo = (tmpCount << 16) | tmpValue;
						}
						else if (tmpCount > (best6Combo >> 16))
						{
							best7Combo = best6Combo;
							best6Combo = (tmpCount << 16) | tmpValue;
						}
						else if (tmpCount > (best7Combo >> 16))
						{
							best7Combo = (tmpCount << 16) | tmpValue;
						}
					}
					++tmpValue;
				}


				//----------------------------------------------
				//   03) check for two byte instruction
				//----------------------------------------------
				tmpValue = 0;
				// A pair instruction is tried only when both top values occur more than 20 times.
				// It then counts overlapping occurrences of both orders of those two values.
				if ( (best1Combo >> 16) > 20 && (best2Combo >> 16) > 20 )
				{
					// Truncating to 16 bits drops the count fields, leaving best2's value in the
					// high byte and best1's in the low byte, so the pair is best2 followed by
					// best1. otherValue is the reverse order.
					ushort checkValue = (ushort)((best2Combo << 8) | best1Combo);
					ushort otherValue = (ushort)((best1Combo << 8) | best2Combo);
					ushort ii = inbuf[0];
					uint checkCount = 0;
					uint otherCount = 0;
					for (uint i = 1; i < incount; i++)
					{
						// ii is a 16-bit sliding window holding the previous byte and the current
						// byte.
						ii = (ushort)((ii << 8) | inbuf[i]);
						if (ii == checkValue) ++checkCount;
						if (ii == otherValue) ++otherCount;
					}
					// The more frequent order wins. On a tie the best2-then-best1 order is kept.
					if (otherCount > checkCount)
					{
						checkValue = otherValue;
						checkCount = otherCount;
					}
					if (checkCount != 0)
					{
						// tmpValue becomes the pair's combo. Both component counts drop by the
						// pair count but never below 1, so best1 and best2 keep nonzero rank
						// entries.
						tmpValue = (checkCount << 16) | checkValue;

						tmpCount = (best1Combo >> 16);
						if (tmpCount > checkCount) tmpCount -= checkCount; else tmpCount = 1;
						best1Combo = (best1Combo & 0x0000ffff) | (tmpCount << 16);

						tmpCount = (best2Combo >> 16);
						if (tmpCount > checkCount) tmpCount -= checkCount; else tmpCount = 1;
						best2Combo = (best2Combo & 0x0000ffff) | (tmpCount << 16);
					}
				}


				//-------------------------------
				// Compute maximum count
				//-------------------------------
				uint count = (best1Combo >> 16);
				count += (best2Combo >> 16);
				count += (best3Combo >> 16);
				count += (best4Combo >> 16);
				count += (best5Combo >> 16);
				count += (best6Combo >> 16);
				count += (best7Combo >> 16);
				count += (tmpValue >> 16);
				count += (tmpValue >> 16);
				count = incount - count;

				//----------------------------------------------
				//    Consecutive count offset
				//----------------------------------------------
				for (int k = 0; k < consecList.Count; k += 2)
				{
					ushort consecutiveCount = (ushort)(consecList[k+1] >> 16);
					if (count >= consecutiveCount) count -= consecutiveCount;
				}
				// Kept at least 1, so the literal instruction always survives ranking for bytes
				// outside the table.
				if (count < 1) count = 1;
				count <<= 16;
				// The run weight is consecList.Count, which is twice the number of runs, or 0 when
				// there are none.
				maxCountValue = (uint)(consecList.Count << 16);


				//---------------------------------------------------
				// record the build of the sorted items to the list
				//---------------------------------------------------
				List<uint> rankList = new List<uint>();
				rankList.Add(count);
				rankList.Add(instCodeLiteral);
				rankList.Add(best1Combo);
				rankList.Add(0);
				rankList.Add(best2Combo);
				rankList.Add(1);
				rankList.Add(best3Combo);
				rankList.Add(2);
				rankList.Add(best4Combo);
				rankList.Add(3);
				rankList.Add(best5Combo);
				rankList.Add(4);
				rankList.Add(best6Combo);
				rankList.Add(5);
				rankList.Add(best7Combo);
				rankList.Add(6);
				rankList.Add(tmpValue);
				rankList.Add(instCodeDouble);
				rankList.Add(maxCountValue);
				rankList.Add(instCodeConsec);


				//---------------------------------------------------
				// Prioritize the list of instructions
				//---------------------------------------------------
				byte instCount = 0;
				comprsList.Clear();
				// Selection sort on the count field. Each pass takes the largest count, with >=
				// letting a later entry win a tie, and appends (code, combo) if that count is
				// nonzero. Zero-count entries are removed without being kept, so instCount counts
				// only the kept instructions.
				while (rankList.Count > 0)
				{
					maxCountValue = 0;
					int maxIndex = -1;
					for (int k = 0; k < rankList.Count; k += 2)
					{
						tmpCount = (rankList[k] >> 16);
						if (tmpCount >= maxCountValue)
						{
							maxCountValue = tmpCount;
							maxIndex = k;
						}
					}
					if (maxCountValue != 0)
					{
						comprsList.Add(rankList[maxIndex+1]);
						comprsList.Add(rankList[maxIndex]);
						++instCount;
					}
					// maxIndex is at least 0 even when every count is 0, because >= accepts the
					// first entry, so both removals always hit the chosen pair.
					rankList.RemoveAt(maxIndex);
					rankList.RemoveAt(maxIndex);
				}


				//------------------------------------------------------
				//     Process one byte inst code
				//------------------------------------------------------
				byte inst;
				// Every byte defaults to the literal rank. If literal is absent, the not-found
				// index is replaced by rank 0.
				byte lastInstByte = _findInstructionIndex(instCodeLiteral, comprsList);
				if (lastInstByte >= comprsList.Count) lastInstByte = 0;
				for (int k = 0; k < instList.Length; k++) instList[k] = lastInstByte;
				byte secCount = 0;
				// Table slots 0 to 6 override the default for their own byte value. secCount
				// counts the slots present and later sizes the value table.
				for (uint j = 0; j < 7; j++)
				{
					tmpValue = j;
					lastInstByte = _findInstructionIndex(tmpValue, comprsList);
					if (lastInstByte < comprsList.Count)
					{
						ushort instValue = (ushort)(comprsList[(lastInstByte << 1) + 1] & 0x0000ffff);
						instList[instValue] = lastInstByte;
						++secCount;
					}
				}


				//------------------------------------------------------
				//     Process Two Byte Instruction
				//-------------------------------------------------------
				lastInstByte = _findInstructionIndex(instCodeDouble, comprsList);
				// The pair's first byte gets a packed lookup: its fallback rank moves to the high
				// nibble and the pair rank fills the low nibble. secCount grows by 2 for the two
				// pair bytes stored at the end of the value table.
				if (lastInstByte < comprsList.Count)
				{
					inst = (byte)((comprsList[(lastInstByte << 1) + 1] >> 8) & 0x000000ff);
					byte tmpInst = instList[inst];
					instList[inst] = (byte)((tmpInst << 4) | lastInstByte);
					secCount += 2;
				}


				//------------------------------------------------------
				//     Process Consecutive Instruction
				//-------------------------------------------------------
				lastInstByte = _findInstructionIndex(instCodeConsec, comprsList);
				// Records the run rank in bits 8-15 of each run's length/value entry, ready for
				// building the stream.
				for (int k = 0; k < consecList.Count; k += 2)
				{
					consecList[k + 1] |= ((uint)lastInstByte << 8);
				}



				//------------------------------------------------------
				//     Update Instruction List
				//-------------------------------------------------------
				lastInstByte = _findInstructionIndex(instCodeDouble, comprsList);
				// The low nibble is the instruction count and the high nibble the value-table
				// size; _decompress2 reads them back as instCount and inc.
				tmpBuf[0] = (byte)(instCount | (secCount << 4));


				//------------------------------------------------------
				//     Embed list into tmp buffer
				//-------------------------------------------------------
				int tmpndx = 1;
				int offndx = tmpndx + instCount;
				uint otherndx = (uint)(offndx + secCount);
				uint doubleValue = UInt32.MaxValue;

				for (int j = 0; j < comprsList.Count; j += 2)
				{
					inst = (byte)((comprsList[j]) & 0x000000ff);
					tmpBuf[tmpndx] = inst;
					tmpndx++;
					// A table slot's code doubles as its value-table index, so slot 2's byte lands
					// at offndx + 2.
					if (inst < 16)
					{
						tmpBuf[offndx + inst] = (byte)(comprsList[j + 1] & 0x000000ff);
					}
					else if (inst == 48)
					{
						inst |= (byte)(secCount-2);
						tmpBuf[tmpndx-1] = inst;
						byte tmpB = (byte)((comprsList[(lastInstByte << 1) + 1] >> 8) & 0x000000ff);
						byte tmpA = (byte)((comprsList[(lastInstByte << 1) + 1]) & 0x000000ff);
						tmpBuf[otherndx-2] = tmpB;
						tmpBuf[otherndx-1] = tmpA;

						doubleValue = (comprsList[(lastInstByte << 1) + 1] & 0x0000ffff);
					}
				}




				//------------------------------------------------------
				//     Build Data
				//-------------------------------------------------------
				int indext = 0;
				// Input index where the next run starts, or -1 when there are none.
				int nextConsecCode = (consecList.Count > 0) ? (int)consecList[0] : -1;
				uint loadValue = 0;
				uint loadShift = 0;

				// Stops at the end of the input or once the stream reaches tmpBuf offset 250,
				// which leaves room in the 256-byte buffer for one more symbol. indext then tells
				// how many input bytes were encoded.
				for (; indext < incount && otherndx < 250; indext++)
				{
					if (indext == nextConsecCode)
					{
						// Drops the start entry; the entry after it supplies the value, the run
						// rank and the length.
						consecList.RemoveAt(0);
						// A run symbol is rank zeros, a 1 bit, then the 8-bit value. E.g. rank 2
						// and value 0x41 add the 11 bits 00 1 01000001.
						uint pendingValue = (consecList[0] & 0x000000ff) | 0x00000100;
						lastInstByte = (byte)((consecList[0] >> 8) + 9);
						ushort consecutiveCount = (ushort)(consecList[0] >> 16);
						consecList.RemoveAt(0);

						loadShift += lastInstByte;
						loadValue <<= lastInstByte;
						loadValue |= pendingValue;


						loadShift = _storeBits(loadValue, loadShift, tmpBuf, otherndx, out otherndx);

						//-------------------------------------------------
						//    subtract discounting the current index
						//-------------------------------------------------
						indext += (ushort)(consecutiveCount-1);

						//-------------------------------------------------
						//    Consecutive Count, Store 255s
						//-------------------------------------------------
						bool doCnt;
						// The length goes out in bytes of at most 255, and a 255 byte means
						// another follows. So 300 is sent as 255, 45, and exactly 255 as 255, 0.
						do
						{
							byte consecutiveExtraCount;
							if (consecutiveCount >= 255) consecutiveExtraCount = 255; else consecutiveExtraCount = (byte)consecutiveCount;

							loadShift += 8;
							loadValue = (((uint)consecutiveExtraCount) | (loadValue << 8));

							loadShift = _storeBits(loadValue, loadShift, tmpBuf, otherndx, out otherndx);
							consecutiveCount -= (ushort)consecutiveExtraCount;
							if (consecutiveExtraCount < 255) doCnt = false; else doCnt = true;
						} while (doCnt);

						//-------------------------------------------------
						//     Save next stopping point
						//-------------------------------------------------
						nextConsecCode = (consecList.Count > 0) ? (int)consecList[0] : -1;
					}
					else
					{
						uint tvPadCode;
						uint tv = (uint)inbuf[indext];
						// Rank for this byte. Only the low nibble matters unless the byte starts
						// the pair.
						uint lookup = (uint)instList[tv];
						lastInstByte = (byte)(lookup & 0x0f);

						uint code = (uint)(comprsList[lastInstByte << 1] & 0x000000ff);
						// Table slot: only the unary prefix of rank + 1 bits is written, since the
						// value table supplies the byte.
						if (code < instCodeLiteral)
						{
							lastInstByte++;

							loadShift += lastInstByte;
							loadValue <<= lastInstByte;
							loadValue |= 0x1;

						}
						else if (code >= instCodeDouble)
						{
							// The pair check reads the following byte; at the last input byte no
							// pair is matched.
							code = (indext + 1 < incount) ? (uint)inbuf[indext+1] : 0u;
							// Packs the current and next byte as (current << 8) | next. A match
							// consumes both bytes with the pair rank; otherwise the fallback rank
							// in the high nibble encodes this byte alone.
							tvPadCode = (code | (tv << 8));
							if ((indext + 1 < incount) && tvPadCode == doubleValue) indext++;
							else lastInstByte = (byte)(lookup >> 4);

							lastInstByte++;
							loadShift += lastInstByte;
							loadValue <<= lastInstByte;
							loadValue |= 0x1;
						}
						else
						{
							// Literal: rank zeros, a 1 bit, then the 8-bit byte, rank + 9 bits in
							// all.
							lastInstByte += (byte)9;
							tv |= 0x100;

							loadShift += lastInstByte;
							loadValue = (tv | (loadValue << lastInstByte));
						}
					}
					// Flushes whole bytes, so at most 7 bits stay pending and the next symbol's
					// shift still fits in 32 bits.
					loadShift = _storeBits(loadValue, loadShift, tmpBuf, otherndx, out otherndx);
				}
				// Leftover bits are left-aligned into one last byte padded with zeros; e.g.
				// pending 101 becomes 10100000.
				if (loadShift != 0)
				{
					ushort tmpx = (ushort)(32 - loadShift);
					uint lastValue = (loadValue << tmpx);
					tmpBuf[otherndx++] = ((byte)(lastValue >> 24));
				}



				// Commits only when the 2-byte count plus tmpBuf is shorter than the input. inbuf
				// is overwritten only in that case.
				if ((otherndx + 2) < incount)
				{
					uint dataCount = otherndx;
					otherndx = 0;
					// The consumed count is little-endian, matching totalCount in _decompress2.
					inbuf[otherndx++] = ((byte)(indext));
					inbuf[otherndx++] = ((byte)(indext >> 8));
					for (uint j = 0; j < dataCount; j++) inbuf[otherndx++] = tmpBuf[j];
					// Input bytes left unencoded because the 250-byte cap was reached; 0 when all
					// were encoded.
					outcount = (ushort)(incount - indext);
					return (ushort)otherndx;
				}


				return 0;
			}
			#endregion








			//===========================================================================
			#region _decompress2()
			//===========================================================================
			public static ushort _decompress2(byte[] inbuf, ushort incount)
			{
				// Rebuilds totalCount bytes into inbuf from the layout _compress2 writes and
				// returns that count. It works on a 1024-byte copy so output can overwrite inbuf
				// while input is still being read; bytes past incount read as zero. incount must
				// not exceed 1024, and inbuf must hold totalCount bytes.
				byte[] testPacket = new byte[1024];
				byte value;
				uint indec, bitBuffer, bitLoad;
				ushort totalCount;
				int consecutiveCount;
				int instCount;
				int instStop;
				int inc;
				int outc;

				

				//----------------------------------------------
				//     Copy buffer
				//----------------------------------------------
				for (ushort i = 0; i < incount; i++) testPacket[i] = inbuf[i];



				//------------------------------------------------
				//     Count Value
				//------------------------------------------------
				indec = 0;
				// Little-endian consumed count written by _compress2.
				totalCount = testPacket[indec++];
				totalCount |= (ushort)(testPacket[indec++] << 8);

				// Code bytes start at instStop = 3, the value table follows them, and the bit
				// stream follows the value table.
				value = testPacket[indec++];
				instCount = (value & 0xf);
				inc = (value >> 4);

				instStop = (int)indec;
				indec = (uint)(instStop + instCount);
				outc = 0;

				indec += (uint)inc;
				bitBuffer = 0;
				bitLoad = 0;


				// Each symbol counts zero bits up to a 1 to get its rank, then looks up that
				// rank's code byte. The code's high nibble selects table value, literal, run or
				// pair.
				while (outc < totalCount)
				{
					bool done = false;
					int count = 0;
					do
					{
						// Refilling before every bit leaves at least 24 bits cached after the
						// prefix, so the 8-bit value that may follow needs no reload.
						bitBuffer = _loadBits(bitBuffer, bitLoad, out bitLoad, testPacket, indec, out indec);

						// Tests the top bit. The loop also ends once count passes instCount.
						if ((bitBuffer & 0x80000000) != 0) done = true; else ++count;
						bitBuffer <<= 1;
						bitLoad--;
					} while (!done && !(count > instCount));
					if (count > instCount) done = true;

					value = testPacket[instStop + count];
					switch ((byte)((value) >> 4))
					{
						case 0:
							// A table code's low nibble indexes the value table.
							value = testPacket[instStop + instCount + value];
							inbuf[outc++] = value;
							break;



						case 1:
							// Literal: the next 8 cached bits are the byte itself.
							value = (byte)(bitBuffer >> 24);
							bitBuffer <<= 8;
							bitLoad -= 8;

							inbuf[outc++] = value;
							break;



						// Run: first the 8-bit value, then length bytes that continue while a byte
						// is 255. Output is capped at totalCount.
						case 2:
							value = (byte)(bitBuffer >> 24);
							bitBuffer <<= 8;
							bitLoad -= 8;

							consecutiveCount = 0;
							do
							{
								bitBuffer = _loadBits(bitBuffer, bitLoad, out bitLoad, testPacket, indec, out indec);
								consecutiveCount = (int)(bitBuffer >> 24);
								bitBuffer <<= 8;
								bitLoad -= 8;

								for (int k = 0; k < consecutiveCount && (outc < totalCount); k++) inbuf[outc++] = value;

							} while (consecutiveCount == 255);
							break;



						case 3:
							// Pair: the code's low nibble locates the first pair byte in the value
							// table, and the second byte sits right after it.
							value &= 0xf;
							inbuf[outc++] = testPacket[instStop + instCount + value];
							value++;
							inbuf[outc++] = testPacket[instStop + instCount + value];
							break;
					}
				}

				return totalCount;
			}



			//===========================================================================
			#region Load & Store Bits
			//===========================================================================
			private static uint _loadBits(uint bitCache, uint bitCount, out uint bitCountOut, byte[] testPacket, uint packetIndex, out uint packetIndexOut)
			{
				// Tops up the MSB-aligned cache one byte at a time while 24 or fewer bits are
				// held, each byte going just below the held bits. E.g. with 3 bits held the next
				// byte lands in bits 21-28, making 11, and filling continues until more than 24
				// bits are held or the buffer ends.
				packetIndexOut = packetIndex;
				bitCountOut = bitCount;
				while (bitCountOut <= 24 && packetIndexOut < testPacket.Length)
				{
					uint tmp = testPacket[packetIndexOut++];
					int shift = 24 - (int)bitCountOut;
					bitCache |= ((uint)(tmp << shift));
					bitCountOut += 8;
				}
				return bitCache;
			}

			//==========================================================================
			//  _storeBits()
			//      bitCache - bits to shift into the bit cache
			//      bitCount - number of bits to shift
			//      testPacket - packet buffer
			//      packetIndex - current index into the packet
			//      packetIndexOut - passes back the adjusted packet index
			//
			//--------------------------------------------------------------------------
			private static uint _storeBits(uint bitCache, uint bitCount, byte[] testPacket, uint packetIndex, out uint packetIndexOut)
			{
				// The pending bits sit right-aligned in the low bitCount bits. Each pass emits the
				// top 8 of them and returns the leftover count, which is below 8. E.g. bitCount 11
				// writes bits 10-3 and returns 3, and those 3 bits stay at the low end of the
				// caller's loadValue.
				packetIndexOut = packetIndex;
				while (!(bitCount < 8))
				{
					int shift = 32 - (int)bitCount;
					uint value = (uint)(bitCache << shift);
					testPacket[packetIndexOut++] = (byte)(value >> 24);
					bitCount -= 8;
				}
				return bitCount;
			}

			//==========================================================================
			//  _findInstructionIndex()
			//      code - the instruction code to find an index
			//      instructions - the list of instruccions to search
			//
			//--------------------------------------------------------------------------
			private static byte _findInstructionIndex(uint code, List<uint> instructions)
			{
				// Returns the pair index, which is the rank, scanning only even positions. When
				// code is absent it returns (byte)(Count << 1), which callers treat as missing by
				// comparing against Count.
				for (int j = 0; j < instructions.Count; j += 2)
					if (instructions[j] == code) return (byte)(j >> 1);
				return (byte)(instructions.Count << 1);
			}
			#endregion

			#endregion

			//===========================================================================
			#region _compress1() & _decompress1()
			//===========================================================================
			//	_compress1() - DEPRACATED
			//------------------------------------------------------------------------------
			private static ushort _compress1(byte[] inbuf, ushort incount)
			{
				// Repeatedly packs inbuf in place with 2-bit codes: 00, 01 and 10 for the three
				// most frequent bytes, and 11 for an escape whose byte follows the code area. Each
				// pass writes [length, max1, max2, max3, codes, escapes] and repeats while its
				// size estimate beats the current length. Afterwards the number of passes is
				// prepended. Inputs under 16 bytes come back unchanged.
				byte[] buffer = new byte[256 + 256];
				byte[] values = new byte[256];
				int compressCount = 0;

				if (incount < 16) return incount; // packet already too small

				bool doSearch;
				do
				{
					ushort max3 = 0, max2 = 0, max1 = 0;
					uint tmpCount, cntmax3 = 0, cntmax2 = 0, cntmax1 = 0;

					//----------------------------------------------
					//   01) count each value
					//----------------------------------------------
					for (int j = 0; j < 256; j++) values[j] = 0;
					// Copies the input into buffer so that inbuf can be overwritten with the
					// packed form.
					for (int j = 0; j < incount; j++)
					{
						byte tmp = inbuf[j];
						buffer[j] = tmp;
						values[tmp]++;
					}


					//----------------------------------------------
					//   02) sort the table
					//----------------------------------------------
					for (ushort i = 0; i < values.Length; i++)
					{
						tmpCount = values[i];
						if (tmpCount > 0)
						{
							if (tmpCount > cntmax1)
							{
								max3 = max2;
								max2 = max1;
								max1 = i;
								cntmax3 = cntmax2;
								cntmax2 = cntmax1;
								cntmax1 = tmpCount;
							}
							else if (tmpCount > cntmax2)
							{
								max3 = max2;
								max2 = i;
								cntmax3 = cntmax2;
								cntmax2 = tmpCount;
							}
							else if (tmpCount > cntmax3)
							{
								max3 = i;
								cntmax3 = tmpCount;
							}
						}
					}
					if (cntmax1 == 0)
					{
						cntmax1 = 256;
						max1 = buffer[0];
					}


					//    if counts are equal then its a constant value
					//      fill in the header and return

					if (cntmax1 == incount)
					{
						compressCount++;
						max1 = buffer[0];
						inbuf[0] = (byte)(compressCount);
						inbuf[1] = (byte)(cntmax1);
						inbuf[2] = (byte)(max1);
						inbuf[3] = (byte)(max1);
						inbuf[4] = (byte)(max1);
						return 5;
					}

					//----------------------------------------------
					//   03) Evaluate if compression helps
					//----------------------------------------------
					ushort calcMaxCode = ((ushort)(4 + (incount >> 2)));
					if ((incount & 0x3) != 0) calcMaxCode++;
					ushort calcMaxCodeOff = (ushort)(cntmax1 + cntmax2 + cntmax3);
					calcMaxCodeOff = (ushort)(incount - calcMaxCodeOff);
					ushort estimatedSize = (ushort)(calcMaxCodeOff + calcMaxCode + 8);

					doSearch = (estimatedSize < incount);
					if (doSearch)
					{

						//----------------------------------------------
						//   04) Perform compression
						//----------------------------------------------
						ushort checkCode = calcMaxCode;
						ushort byteIdx = 0;

						inbuf[byteIdx++] = (byte)(incount);
						inbuf[byteIdx++] = (byte)(max1);
						inbuf[byteIdx++] = (byte)(max2);
						inbuf[byteIdx++] = (byte)(max3);
						ushort bitCode = 0;
						int byteCode = 0;

						for (ushort i = 0; i < incount; i++)
						{
							// A full code byte is flushed before the next 2-bit code is added,
							// taking the 8 bits above the pending ones.
							if (bitCode >= 8)
							{
								bitCode -= 8;
								tmpCount = (ushort)(byteCode >> bitCode);
								inbuf[byteIdx++] = (byte)(tmpCount);
							}
							bitCode += 2;
							byteCode <<= 2;

							tmpCount = buffer[i];
							if (tmpCount == max1) byteCode |= 0x00;
							else if (tmpCount == max2) byteCode |= 0x01;
							else if (tmpCount == max3) byteCode |= 0x02;
							else
							{
								byteCode |= 0x03;
								inbuf[checkCode++] = (byte)(tmpCount);
							}
						}

						// The final partial code byte is left-aligned with zero padding.
						if (bitCode > 0)
						{
							ushort shift = (ushort)(8 - bitCode);
							byteCode <<= shift;
							inbuf[byteIdx++] = (byte)(byteCode);
						}
						// The new length is the end of the escape area, and the next pass packs
						// this output.
						incount = checkCode;
						compressCount++;
					}
				} while (doSearch);


				//----------------------------------------------
				//   05) Rearrange MoveUp Buffer
				//----------------------------------------------
				if (compressCount > 0)
				{
					// Shifts the data up one byte so the pass count comes first.
					for (ushort i = 0; i < incount; i++) buffer[i] = inbuf[i];
					inbuf[0] = (byte)compressCount;
					for (ushort i = 0; i < incount; i++) inbuf[i + 1] = buffer[i];
					incount++;
				}

				return incount;


			}
			//%%%%%%%%%%%%%%%%%%%%%%%%%%%
			private static ushort _decompress1(byte[] inbuf, ushort incount)
			{
				// Undoes _compress1. It reads the pass count, then expands each pass's [length,
				// max1, max2, max3, codes, escapes] back into inbuf, and each pass's output
				// becomes the next pass's input.
				byte[] cachebuf = new byte[256];
				int indexCode = 0;
				int indexCache = 0;
				int codeCount = inbuf[indexCode++];
				byte value, tmpByte, tmpSel;

				for (int k = 0; k < codeCount; k++)
				{
					int  tmpInt = inbuf[indexCode++];
					// A length byte of 0 stands for 256.
					if (tmpInt == 0) tmpInt = 256;
					byte max1 = inbuf[indexCode++];
					byte max2 = inbuf[indexCode++];
					byte max3 = inbuf[indexCode++];
					// Three equal values mark the constant form: fill length copies and return at
					// once.
					if ((max1==max2) && (max1==max3))
					{
						indexCode = 0;
						do
						{
							inbuf[indexCode++] = max1;
							--tmpInt;
						} while (tmpInt > 0);
						return (ushort)indexCode;
					}

					// Copies the data after the 4-byte header aside, so inbuf can be rewritten as
					// output.
					indexCache = 0;
					while (indexCode < incount) cachebuf[indexCache++] = inbuf[indexCode++];

					value = 0;
					tmpByte = 0;
					tmpSel = 0;
					// Escapes begin after ceil(length / 4) code bytes; e.g. length 10 puts them at
					// cachebuf offset 3.
					ushort codeCount3, codeCount1 = (ushort)(tmpInt >> 2);
					codeCount3 = (ushort)(tmpInt & 3);
					if (codeCount3 != 0) codeCount1++;

					indexCode = indexCache = 0;
					do
					{
						if (value == 0)
						{
							tmpByte = cachebuf[indexCache++];
							value = 8;
						}
						value -= 2;
						// Codes are read two bits at a time from the top of each byte.
						tmpSel = (byte)(tmpByte & 0xc0);
						tmpByte <<= 2;
						switch (tmpSel)
						{
							case 0x00:
								inbuf[indexCode++] = max1;
								break;
							case 0x40:
								inbuf[indexCode++] = max2;
								break;
							case 0x80:
								inbuf[indexCode++] = max3;
								break;
							case 0xc0:
								inbuf[indexCode++] = cachebuf[codeCount1++];
								break;
						}
						--tmpInt;
					} while (tmpInt > 0);
					// This pass's output length is the next pass's input length.
					incount = (ushort)(indexCode);
					indexCode = indexCache = 0;
				}
				return incount;
			}
			#endregion





			//#################################
			#region Static Class Definition
			//#################################
			const uint instCodeLiteral = 0x10;
			/// <summary>
			/// _decompress2 tells codes apart by high nibble: 0 table slot, 1 literal, 2 run, 3
			/// pair.
			/// </summary>
			const uint instCodeConsec =  0x20;
			const uint instCodeDouble =  0x30;
			#endregion
		}
		//####################################################################################
		public class ChangeLogUpload
		{
			/// <summary>
			/// One variable change with its old and new value.
			/// </summary>
			public struct Record
			{
				public DTVariable Variable;
				public float      OldValue;
				public float      NewValue;
			}
			/// <summary>
			/// Set at construction from the current local time via DTTimestamp.ConvertToTimestamp.
			/// </summary>
			public uint         Timestamp;
			public List<Record> ReleventChanges;

			//===========================================================================
			//   ChangeLogUpload()
			//===========================================================================
			public ChangeLogUpload()
			{
				Timestamp = DTTimestamp.ConvertToTimestamp(DateTime.Now);
				ReleventChanges = new List<Record>();
			}
		}
		//####################################################################################
		//####################################################################################
		//    FilterForUploadToDevice()
       //-----------------------------------------------------------------------------------
		//
		//===================================================================================
		public static ChangeLogUpload FilterForUploadToDevice(List<ChangeLog.Record> allRecords)
		{
			// Null or empty input gives null rather than an empty upload.
			if (allRecords != null && allRecords.Count > 0)
			{
				ChangeLogUpload list = new ChangeLogUpload();
				foreach (ChangeLog.Record rcd in allRecords)
				{
					// Reads each record's IObject.Section, so every record needs a non-null
					// IObject and Section.
					switch (rcd.IObject.Section.SectionID)
					{
						case SectionCode.Setup_Analog_Input: break;
						case SectionCode.Setup_Analog_Output: break;
						//---------------------------------------------
						case SectionCode.Setup_Frequency_Input: break;
						case SectionCode.Setup_Frequency_Output: break;
						//---------------------------------------------
						case SectionCode.Archive_Calibration_Tables: break;
						//---------------------------------------------
						case SectionCode.Setup_Analyses: break;
						case SectionCode.Setup_Redistributions: break;
					}
				}
				return list;
			}
			return null;
		}
	}
}
