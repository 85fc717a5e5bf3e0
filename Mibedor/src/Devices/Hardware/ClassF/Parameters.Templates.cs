/*
 * Describes the device memory layout for HybridX hardware sections: an application parameter
 * record, a fingerprint section, the IO card setup section, the IO card results section, and
 * results records for individual card types. IOCards keeps the installed card configurations in
 * slot order. It serializes them as a count, a 12-byte card map and one record per card. On XRef
 * it lays the cards out at consecutive offsets and rebuilds its sensor and channel lists.
 * IOCardsData rebuilds its results children from IOCards' card list when XRef is called with null
 * or a Setup_IOChannels object, so the setup list should be current before that call.
 */
using System;
using System.IO;
using System.Reflection;
using static Mibedor.Devices.Calculations.HCDP;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
	/// <summary>
	/// IOCards - Setup_IOChannels[SectionCode] -  ReadWrite[14]
	/// IOCardsData - Results_IOChannels[SectionCode] - Read[14]
	/// </summary>
	partial class HybridX
	{
		#region Parameters

		/// <summary>
		/// *** Collects parameters that are used in other objects <summary>
		/// </summary>
		public partial class Parameters : DeviceSection
			/// <summary>
			/// Parameters[1]/Setup_Application[5] = Length: 2084
			/// </summary>
			{
				private const int Sz = 2084;

				private DTBits<uint> flags;

				private DTVariableAttribute externVarTDC;
				private DTVariableAttribute externVarPD;
				[ObjectID(656)]
				private DTUInt32 paddingVariable;
				[FieldSize(1, 12, false)]
				private DTBytes stdAnalysisSequence;
				[FieldSize(1, 12, false)]
				private DTBytes auxAnalysisSequence;
				private DTEnum<edbMethod> eosMethod;
				private DTByte auxStreamEventID;
				private DTByte rolloverHour;
				private DTByte rolloverDOW;
				private DTByte rolloverDOM;
				/// <summary>
				/// Three reserved bytes follow the four one-byte rollover fields. After them come
				/// four Ethernet blocks of the same shape: a 4-byte IPv4 address, 16-byte IPv6
				/// address, 4-byte mask, 4-byte gateway and 8-byte host name, which is 36 bytes per
				/// port.
				/// </summary>
				[FieldSize(1, 3, false)]
				private DTBytes reserved1;

				// EthANY - ETH1/ETH2/ETH3/ETH4
				[FieldSize(1, 4)]
				private DTBytes eth1FixedIPv4;
				[FieldSize(1, 16)]
				private DTBytes eth1FixedIPv6;
				[FieldSize(1, 4)]
				private DTBytes eth1IPMask;
				[FieldSize(1, 4)]
				private DTBytes eth1Gateway;
				[FieldSize(1, 8)]
				private DTByteString eth1HostName;
				[FieldSize(1, 4)]
				private DTBytes eth2FixedIPv4;
				[FieldSize(1, 16)]
				private DTBytes eth2FixedIPv6;
				[FieldSize(1, 4)]
				private DTBytes eth2IPMask;
				[FieldSize(1, 4)]
				private DTBytes eth2Gateway;
				[FieldSize(1, 8)]
				private DTByteString eth2HostName;
				[FieldSize(1, 4)]
				private DTBytes eth3FixedIPv4;
				[FieldSize(1, 16)]
				private DTBytes eth3FixedIPv6;
				[FieldSize(1, 4)]
				private DTBytes eth3IPMask;
				[FieldSize(1, 4)]
				private DTBytes eth3Gateway;
				[FieldSize(1, 8)]
				private DTByteString eth3HostName;
				[FieldSize(1, 4)]
				private DTBytes eth4FixedIPv4;
				[FieldSize(1, 16)]
				private DTBytes eth4FixedIPv6;
				[FieldSize(1, 4)]
				private DTBytes eth4IPMask;
				[FieldSize(1, 4)]
				private DTBytes eth4Gateway;
				[FieldSize(1, 8)]
				private DTByteString eth4HostName;
				[ObjectID(898)]
				[DeviceArray(typeof(ChannelCfg_DI), 16)]
				private DTArray<ChannelCfg_DI> virtualDIs;
				[ObjectID(899)]
				[DeviceArray(typeof(ChannelCfg_DO), 16)]
				private DTArray<ChannelCfg_DO> virtualDOs;
				[ObjectID(900)]
				[DeviceArray(typeof(ChannelCfg_AI), 8)]
				private DTArray<ChannelCfg_AI> virtualAIs;
			}

		#endregion

		#region Fingerprints
		/// <summary>
		/// *** Pre-defined results from a run <summary>
		/// </summary>
		private class Fingerprints : DeviceSection
			{
				/// <summary>
				/// Registers the section under SectionCode.FingerPrint_Data; it declares no fields
				/// or overrides of its own.
				/// </summary>
				public Fingerprints(IDeviceApplication pIApp)
					: base(pIApp, 928, SectionCode.FingerPrint_Data, 80, 0u)
				{
				}
			}
		#endregion

		#region Data Collectors

		#region IOCards

		/// <summary>
		/// *** Collection of IO Cards installed <summary>
		/// </summary>
		private class IOCards : DeviceSection, IAcanthaIOCards
			{
				public IOCards(IDeviceApplication pIApp)
					: base(pIApp, 928, SectionCode.Setup_IOChannels, 0x0006, 0u)
				{
				}

				/// <summary>
				/// Size of whole structure (NOT 16 + Sum of all installed card Sz)
				/// </summary>
				public const int Sz = 16;

				/// <summary>
				/// Number of installed cards as read from or written to the device; Write stores -1
				/// when no card is installed.
				/// </summary>
				private DTInt32 count;

				/// <summary>
				/// Just key identifiers that describe each card (bytes 0 through 12)
				/// </summary>
				[FieldSize(1, 12)]
				private DTBytes cardMap;

				#region Methods

				/// <summary>
				/// Creates the configuration object for a card of type cType and appends it.
				/// Returns null when twelve cards are already installed or the type has no case.
				/// The new card is built at the offset after all existing cards, initialized, and
				/// checked against the fixed table in _sz_card before being added. A size mismatch
				/// throws before the add, so items stays unchanged.
				/// </summary>
				public IAcanthaIOCard AddCard(edbCardType cType)
				{
					IAcanthaIOCard card = null;

					// Twelve matches the twelve bytes of cardMap, one type byte per card slot.
					if (items.Count < 12)
					{
						// The first card starts right after the 16-byte header of count plus
						// cardMap. Each later card starts after the ones before it, for example
						// header 16 + H2SModule 428 gives 444 for the second card.
						UInt32 offset = 16;

						// BitSize is in bits, so dividing by 8 gives each existing card's byte
						// length.
						foreach (IAcanthaIOCard hCfg in items) offset += (UInt32)(hCfg.BitSize / 8);

						// BeginAppUpdate and CancelAppUpdate bracket the card constructors. The
						// change is announced later by App.Update, and only once the card has
						// passed the size check and been added.
						App.BeginAppUpdate();

						switch (cType)
						{
							// Each case passes the card's object id, its byte offset and
							// items.Count, which becomes its index in items once it is added.
							case edbCardType.H2SSensor: card = new IOCardCfg_H2SSensor(this, 885, offset, items.Count, null); break;
							case edbCardType.ValveDriver: card = new IOCardCfg_ValveDriver(this, 883, offset, items.Count, null); break;
							case edbCardType.TCDSensor: card = new IOCardCfg_TCDSensor(this, 884, offset, items.Count, null); break;
							case edbCardType.Retrofit: card = new IOCardCfg_Retrofit(this, 886, offset, items.Count, null); break;
							case edbCardType.OvenController: card = new IOCardCfg_OvenController(this, 887, offset, items.Count, null); break;
							// H2SModule shares object id 885 with H2SSensor.
							case edbCardType.H2SModule: card = new IOCardCfg_H2SModule(this, 885, offset, items.Count, null); break;
							case edbCardType.ADFIO: card = new IOCardCfg_ADFIO(this, 930, offset, items.Count, null); break;
						}

						App.CancelAppUpdate();

						if (card != null)
						{
							card.Initialize();

							// The size test reads BitSize only after Initialize has run.
							int calcSz = card.BitSize / 8;
							int estSz = _sz_card(card.CardType);
							// For example, a ValveDriver whose fields total 300 bytes against the
							// 308 in _sz_card gives Est.308, Calc.300, Diff.8 in the message.
							if (calcSz != estSz)
							{
								int diff = estSz - calcSz;
								throw new Exception(string.Format("Sizing test failed on class {0}. Est.{1}, Calc.{2}, Diff.{3}", card.CardType, estSz, calcSz, diff));
							}

							items.Add(card);
							// Names are recomputed across all cards after each add, so repeated
							// types get numbered suffixes.
							setDefaultNames();

							App.Update(this);
						}
					}

					return card;
				}

				/// <summary>
				/// Matches by reference, not equality, and removes only the first match. Returns
				/// false when the card is not in the list.
				/// </summary>
				public bool RemoveCard(IAcanthaIOCard cRef)
				{
					for (int i = 0; i < items.Count; i++)	if (items[i] == cRef)	return RemoveCardAt(i);
					return false;
				}

				/// <summary>
				/// An out-of-range index returns false and changes nothing. This method does not
				/// move later cards; XRef's MoveTo pass recomputes their offsets.
				/// </summary>
				public bool RemoveCardAt(int index)
				{
					if (index >= 0 && index < items.Count)
					{
						items.RemoveAt(index);
						setDefaultNames();
						App.Update(this);

						return true;
					}

					return false;
				}

				/// <summary>
				/// Gives the size of a record with recordCount cards described by map, for example
				/// a header of 16 + 428 + 308 = 752 for an H2SModule and a ValveDriver. The ushort
				/// sum wraps if the total goes past 65535.
				/// </summary>
				public ushort AccessSize(int recordCount, byte[] map)
				{
					ushort bytes = Sz;
					// A map byte that names no known card type contributes 0 bytes.
					bytes += _sz_system(recordCount, map);
					return bytes;
				}

				#endregion

				#region Properties

				/// <summary>
				/// Exposes the live items list itself, not a copy. IOCardsData.XRef reads it to
				/// build results records in the same order.
				/// </summary>
				public System.Collections.Generic.List<IAcanthaIOCard> Array { get {	return items;	} }

				#endregion

				#region IDeviceSection members

				/// <summary>
				/// Reads the count, then the 12-byte card map, then one record per card in map
				/// order. Each card is created through AddCard, so the offset layout, size check
				/// and naming apply just as for a direct AddCard call. A count of -1, as Write
				/// stores for an empty list, skips the loop and leaves items empty.
				/// </summary>
				public override void Read(Stream stream)
				{
					int count = Serialization.ReadInt32(stream);
					this.count.Value = count;
					items.Clear();

					cardMap.Read(stream);

					for (int i = 0; i < count; i++)
					{
						// The map byte is the card type code that Write stored for this slot.
						edbCardType cardType = (edbCardType)cardMap[i];
						// AddCard returns null for an unmapped type code or a thirteenth card, so
						// the map and count must describe at most twelve known card types.
						IAcanthaIOCard card = AddCard(cardType);
						card.Read(stream);
					}
				}

				public override void Write(Stream stream)
				{
					// An empty list is written as -1 rather than 0.
					count.Value = (items.Count > 0) ? items.Count : -1;
					count.Write(stream);

					int i = 0;
					// Used slots get each card's type code, and every remaining slot up to
					// cardMap.Length gets 0xFF. With two cards, bytes 0 and 1 hold type codes and
					// bytes 2 to 11 hold 0xFF.
					for (; i < items.Count; i++) cardMap[i] = (byte)items[i].CardType;
					for (; i < cardMap.Length; i++) cardMap[i] = 0xFF;
					cardMap.Write(stream);

					for (i = 0; i < items.Count; i++) items[i].Write(stream);
				}

				/// <summary>
				/// The section's own access size covers only the 16-byte header. The size with
				/// cards included comes from the two-argument AccessSize.
				/// </summary>
				public override UInt16 AccessSize(int recordCount)
				{
					return Sz;
				}

				#endregion

				#region IDeviceObject members

				/// <summary>
				/// Runs only when the trigger is null, this section, or any object in
				/// Setup_IOChannels. It reassigns each card's index and offset, rebuilds the sensor
				/// and channel lists from scratch, and caches the channels as the active children.
				/// </summary>
				public override void XRef(IDeviceObject pIObj)
				{
					if (pIObj == null || object.ReferenceEquals(this, pIObj)
						|| pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
					{
						// Offsets here come from _sz_card, while AddCard uses BitSize. AddCard's
						// size check keeps the two equal for cards added through it. For example,
						// an H2SSensor then a ValveDriver land at 16 and 200.
						uint offset = Sz;
						for (int i = 0; i < items.Count; i++)
						{
							items[i].MoveTo(i, offset);
							offset += _sz_card(items[i].CardType);
						}

						// Both lists are cleared before refilling, so repeated XRef calls do not
						// duplicate entries.
						sensors.Clear();
						allChannels.Clear();
						foreach (IAcanthaIOCard card in items)
						{
							card.XRef();

							_getSensors(card, sensors);
							_getAllChannels(card, allChannels);
						}
						// Controller channels from the Setup_Application section are appended
						// after all card channels, so they come last in AllChannels and are never
						// added to Sensors.
						_getAllChannelsX(App[SectionCode.Setup_Application], allChannels);

						// The active children are exactly the enabled channels gathered above, in
						// the same order.
						System.Collections.Generic.List<IDeviceObject> tmp = new System.Collections.Generic.List<IDeviceObject>();
						foreach (IAcanthaIOChannelCfg cfg in allChannels) tmp.Add(cfg);
						activeChildren = tmp.ToArray();
					}
				}

				/// <summary>
				/// Null until the first qualifying XRef call.
				/// </summary>
				private IDeviceObject[] activeChildren = null;

				public override IDeviceObject[] GetActiveChildren()
				{
					return activeChildren;
				}

				#endregion

				#region Methods

				/// <summary>
				/// Sums _sz_card over the first recordCount bytes of map. Map must hold at least
				/// recordCount bytes or indexing throws, and the ushort total wraps past 65535.
				/// </summary>
				private static ushort _sz_system(int recordCount, byte[] map)
				{
					ushort bytes = 0;

					for (int i = 0; i < recordCount; i++)
					{
						bytes += _sz_card((edbCardType)map[i]);
					}

					return bytes;
				}

				/// <summary>
				/// Fixed byte size of each card type's setup record. Any other type, including
				/// Controller, gives 0.
				/// </summary>
				private static ushort _sz_card(edbCardType cType)
				{
					switch (cType)
					{
						case edbCardType.H2SSensor: return 184;
						case edbCardType.H2SModule: return 428;
						case edbCardType.OvenController: return 240;
						case edbCardType.Retrofit: return 1508;
						case edbCardType.TCDSensor: return 228;
						case edbCardType.ValveDriver: return 308;
						case edbCardType.ADFIO: return 356;
					}

					return 0;
				}

				/// <summary>
				/// Gives the first card of each type its plain Language.Name and later cards of
				/// that type a #n suffix counting from 2, in list order. For example, ValveDriver,
				/// H2SModule, ValveDriver yields X, Y, X #2, where X and Y are the names for those
				/// cards' object ids. Counts are indexed by the card type's integer value, so each
				/// code must be below MAX_MASTER_POLL_REGISTERS.
				/// </summary>
				private void setDefaultNames()
				{
					int[] counts = new int[MAX_MASTER_POLL_REGISTERS];
					for (int i = 0; i < counts.Length; i++) counts[i] = 0;

					for (int i = 0; i < items.Count; i++)
					{
						IAcanthaIOCard cfg = items[i];
						int cardType = (int)cfg.CardType;
						if (counts[cardType] > 0) cfg.DefaultName = string.Format("{0} #{1}", Language.Name(cfg.ObjectID), counts[cardType] + 1);
						else cfg.DefaultName = Language.Name(cfg.ObjectID);
						counts[cardType]++;
					}
				}

				#endregion

				#region Hidden Members

				/// <summary>
				/// Installed card configurations in slot order. A card's position here is its index
				/// for offsets, map slots and results records.
				/// </summary>
				private System.Collections.Generic.List<IAcanthaIOCard> items = new System.Collections.Generic.List<IAcanthaIOCard>();
				/// <summary>
				/// Filled only by XRef; enabled card channels followed by Controller channels.
				/// </summary>
				private System.Collections.Generic.List<IAcanthaIOChannelCfg> allChannels = new System.Collections.Generic.List<IAcanthaIOChannelCfg>();
				/// <summary>
				/// Filled only by XRef; enabled sensors from installed cards, capped at 16.
				/// </summary>
				private System.Collections.Generic.List<IAcanthaIOChannelCfg> sensors = new System.Collections.Generic.List<IAcanthaIOChannelCfg>();

				/// <summary>
				/// Walks arrays and child trees depth first. For each IOCardCfg it reaches, it
				/// appends that card's sensors whose Mode is not Disabled, and stops adding once
				/// the list holds 16. A card's children are still visited after its own sensors.
				/// </summary>
				private static void _getSensors(IDeviceObject iObj, System.Collections.Generic.List<IAcanthaIOChannelCfg> list)
				{
					if (iObj != null)
					{
						if (iObj.IsArray)
						{
							// Array elements come from GetAbsObject. An element that is not an
							// IDeviceObject becomes null through the as cast and is skipped by the
							// null check.
							if (((IDeviceArray)iObj).Count > 0)
							{
								IDeviceArray iArray = iObj as IDeviceArray;

								for (int i = 0; i < iArray.Count; i++) _getSensors(iArray.GetAbsObject(i) as IDeviceObject, list);
							}
						}
						else
						{
							if (iObj is IOCardCfg)
							{
								IOCardCfg ioCfg = iObj as IOCardCfg;
								if (ioCfg.Sensors != null && ioCfg.Sensors.Length > 0)
								{
									for (int i = 0; i < ioCfg.Sensors.Length; i++)
									{
										if (ioCfg.Sensors[i].Mode != edbAOTrackMode.Disabled)
											if (list.Count < 16) list.Add(ioCfg.Sensors[i]);
									}
								}
							}

							if (iObj.Children != null && iObj.Children.Length > 0)
							{
								for (int i = 0; i < iObj.Children.Length; i++) _getSensors(iObj.Children[i], list);
							}
						}
					}
				}

				/// <summary>
				/// Same walk as _getSensors, but over AllChannels and with no count limit.
				/// </summary>
				private static void _getAllChannels(IDeviceObject iObj, System.Collections.Generic.List<IAcanthaIOChannelCfg> list)
				{
					if (iObj != null)
					{
						if (iObj.IsArray)
						{
							if (((IDeviceArray)iObj).Count > 0)
							{
								IDeviceArray iArray = iObj as IDeviceArray;
								for (int i = 0; i < iArray.Count; i++) _getAllChannels(iArray.GetAbsObject(i) as IDeviceObject, list);
							}
						}
						else
						{
							if (iObj is IOCardCfg)
							{
								IOCardCfg ioCfg = iObj as IOCardCfg;
								if (ioCfg.AllChannels != null && ioCfg.AllChannels.Length > 0)
								{
									for (int i = 0; i < ioCfg.AllChannels.Length; i++)
										if (ioCfg.AllChannels[i].Mode != edbAOTrackMode.Disabled) list.Add(ioCfg.AllChannels[i]);
								}
							}

							if (iObj.Children != null && iObj.Children.Length > 0)
							{
								for (int i = 0; i < iObj.Children.Length; i++) _getAllChannels(iObj.Children[i], list);
							}
						}
					}
				}

				/// <summary>
				/// Collects into a temporary list and then appends it, so these channels land
				/// together at the end of listOfAllChannels.
				/// </summary>
				private static void _getAllChannelsX(IDeviceSection iSec, System.Collections.Generic.List<IAcanthaIOChannelCfg> listOfAllChannels)
				{
					System.Collections.Generic.List<IAcanthaIOChannelCfg> tmp = new System.Collections.Generic.List<IAcanthaIOChannelCfg>();
					_getAllChannelsX((IDeviceObject)iSec, tmp);
					listOfAllChannels.AddRange(tmp);
				}

				/// <summary>
				/// A ChannelCfg is tagged as a Controller card with an Undefined sensor class and
				/// added, and its own children are not searched. Other objects are expanded as
				/// arrays or through their children. The tagging changes the config itself on every
				/// XRef.
				/// </summary>
				private static void _getAllChannelsX(IDeviceObject iObj, System.Collections.Generic.List<IAcanthaIOChannelCfg> list)
				{
					if (iObj != null)
					{
						if (iObj is ChannelCfg)
						{
							ChannelCfg ioChj = iObj as ChannelCfg;
							ioChj.SetParam(edbCardType.Controller);
							ioChj.SetParam(edbSensorClass.Undefined);
							list.Add(ioChj);
						}
						else if (iObj.IsArray)
						{
							if (((IDeviceArray)iObj).Count > 0)
							{
								IDeviceArray iArray = iObj as IDeviceArray;

								for (int i = 0; i < iArray.Count; i++) _getAllChannelsX(iArray.GetAbsObject(i) as IDeviceObject, list);
							}
						}
						else
						{
							if (iObj.Children != null && iObj.Children.Length > 0)
							{
								for (int i = 0; i < iObj.Children.Length; i++) _getAllChannelsX(iObj.Children[i], list);
							}
						}
					}
				}

				#endregion

				public System.Collections.Generic.List<IAcanthaIOChannelCfg> Sensors
				{
					get { return sensors; }
				}

				/// <summary>
				/// Channels as of the last IOCards XRef; empty before the first one.
				/// </summary>
				public System.Collections.Generic.List<IAcanthaIOChannelCfg> AllChannels
				{
					get { return allChannels;	}
				}

				public bool HasSensorType(edbSensorClass sCls)
				{
					for (int i = 0; i < sensors.Count; i++)
					{
						if (sensors[i].SensorClass == sCls) return true;
					}

					return false;
				}

				/// <summary>
				/// An index past the end returns null rather than throwing; a byte index cannot be
				/// negative.
				/// </summary>
				public IAcanthaIOChannelCfg GetSensor(byte index)
				{
					return index < sensors.Count ? sensors[index] : null;
				}

				/// <summary>
				/// Appends to list, or to a new list when list is null, every channel matching both
				/// typ and dir. With hardWareOnly set, channels tagged Controller, which are the
				/// ones _getAllChannelsX adds, are left out.
				/// </summary>
				public System.Collections.Generic.List<IAcanthaIOChannelCfg> GetChannels(System.Collections.Generic.List<IAcanthaIOChannelCfg> list, edbChannelType typ, edbDataDirection dir, bool hardWareOnly)
				{
					if (list == null) list = new System.Collections.Generic.List<IAcanthaIOChannelCfg>();

					for (int i = 0; i < allChannels.Count; i++)
						if (allChannels[i].IOType == typ && allChannels[i].IODirection == dir)
							if (!hardWareOnly) list.Add(allChannels[i]);
							else if (allChannels[i].CardType != edbCardType.Controller) list.Add(allChannels[i]);

					return list;
				}

				/// <summary>
				/// Appends to the given list and keeps its existing entries, so passing the same
				/// list twice accumulates results.
				/// </summary>
				public System.Collections.Generic.List<IAcanthaIOChannelCfg> GetSensors(System.Collections.Generic.List<IAcanthaIOChannelCfg> list, edbSensorClass sCls)
				{
					if (list == null) list = new System.Collections.Generic.List<IAcanthaIOChannelCfg>();

					for (int i = 0; i < sensors.Count; i++)
						if (sensors[i].SensorClass == sCls) list.Add(sensors[i]);

					return list;
				}

				/// <summary>
				/// The break adds each sensor at most once, even if its class appears several times
				/// in sCls.
				/// </summary>
				public System.Collections.Generic.List<IAcanthaIOChannelCfg> GetSensors(System.Collections.Generic.List<IAcanthaIOChannelCfg> list, edbSensorClass[] sCls)
				{
					if (list == null) list = new System.Collections.Generic.List<IAcanthaIOChannelCfg>();

					for (int i = 0; i < sensors.Count; i++)
					{
						for (int k = 0; k < sCls.Length; k++)
							if (sensors[i].SensorClass == sCls[k])
							{
								list.Add(sensors[i]);
								break;
							}
					}

					return list;
				}

			}
		#endregion

		#region IOCardsData

		/// <summary>
		/// Results section whose children are built from the installed cards rather than from
		/// declared fields. Sz is 0, and the real size is computed in XRef.
		/// </summary>
		public class IOCardsData : DeviceSection
		{
			public const int Sz = 0;

			public int Length { get { return children != null ? children.Length : 0; } }

			public IOCardDat this[int index]
			{
				// Returns null for an out-of-range index or before the first XRef.
				get { return (children != null && index >= 0 && index < children.Length) ? (IOCardDat)children[index] : null; }
			}

			public IOCardsData(IDeviceApplication pIApp)
				: base(pIApp, 882, SectionCode.Results_IOChannels, 44, 0u)
			{
			}
			/// <summary>
			/// Stays 0 until XRef builds the children.
			/// </summary>
			private ushort accessSize = 0;

			/// <summary>
			/// Reads each child's record in order. Before XRef has built the children, nothing is
			/// read.
			/// </summary>
			public override void Read(Stream stream)
			{
				if (children != null)
				{
					for (int i = 0; i < children.Length; i++) children[i].Read(stream);
				}
			}

			public override void XRef(IDeviceObject pIObj)
			{
				// Unlike IOCards.XRef, passing this section itself does not trigger a rebuild;
				// only null or a Setup_IOChannels object does.
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
				{
					System.Collections.Generic.List<IOCardDat> list = new System.Collections.Generic.List<IOCardDat>();
					IOCards cards = App[SectionCode.Setup_IOChannels] as IOCards;
					uint offset = 0;

					for (int i = 0; i < cards.Array.Count; i++)
					{
						IAcanthaIOCard card = cards.Array[i];
						// Offsets accumulate from 0. For an H2SModule then a ValveDriver, the
						// records sit at 0 and 296 and the access size becomes 304. An ADFIO card
						// gets no record and no offset, but later cards still receive their setup
						// index i, so a child's position and its card index can differ.
						switch (card.CardType)
						{
							// H2SModule results get id -1; the other types reuse their setup card
							// ids.
							case edbCardType.H2SModule: list.Add(new IOCardDat_H2SModule(this, -1, offset, i, card)); offset += IOCardDat_H2SModule.Sz; break;
							// The H2SSensor step uses the literal 140 rather than a class
							// constant.
							case edbCardType.H2SSensor: list.Add(new IOCardDat_H2SSensor(this, 885, offset, i, card)); offset += 140; break;
							case edbCardType.OvenController: list.Add(new IOCardDat_OvenController(this, 887, offset, i, card)); offset += IOCardDat_OvenController.Sz; break;
							case edbCardType.Retrofit: list.Add(new IOCardDat_Retrofit(this, 886, offset, i, card)); offset += IOCardDat_Retrofit.Sz; break;
							case edbCardType.TCDSensor: list.Add(new IOCardDat_TCDSensor(this, 884, offset, i, card)); offset += IOCardDat_TCDSensor.Sz; break;
							case edbCardType.ValveDriver: list.Add(new IOCardDat_ValveDriver(this, 883, offset, i, card)); offset += IOCardDat_ValveDriver.Sz; break;
							case edbCardType.ADFIO: break;
						}
					}

					children = list.ToArray();
					// The cast to ushort wraps any total above 65535.
					accessSize = (ushort)offset;
				}
			}

			/// <summary>
			/// Returns a fresh array holding the children, or null before XRef.
			/// </summary>
			public override IDeviceObject[] GetActiveChildren()
			{
				if (children != null)
				{
					System.Collections.Generic.List<IDeviceObject> list = new System.Collections.Generic.List<IDeviceObject>();
					for (int i = 0; i < children.Length; i++) list.Add(children[i]);
					return list.ToArray();
				}
				else
					return null;
			}

			public override ushort AccessSize(int recordCount)
			{
				return accessSize;
			}
		}
		#endregion

		#endregion

		#region IOCardDat_H2SSensor
		/// <summary>
		/// H2S Sensor Data on the IO
		/// cref="IOCardCfg_H2SSensor/IOCardDat_H2SSensor"/>
		/// </summary>
		public partial class IOCardDat_H2SSensor : IOCardDat
		{
			#region Methods

			/// <summary>
			/// Walks two levels up to the owning H2SModule results record, takes its config, and
			/// returns sub-card 0 for the first sensor or 1 for the second. The grandparent must be
			/// an IOCardDat_H2SModule whose Config is an IOCardCfg_H2SModule; otherwise dat or cfg
			/// is null.
			/// </summary>
			private IOCardCfg _getConfig()
			{
				IOCardDat_H2SModule dat = Parent.Parent as IOCardDat_H2SModule;
				IOCardCfg_H2SModule cfg = dat.Config as IOCardCfg_H2SModule;
				return cfg.GetSubCard(isSensor1 ? 0 : 1);
			}

			#endregion

			#region Properties

			public float DAC16 { get { return dac16.Value; } }
			public float VRef { get { return vRef.Value; } }
			public float LEDOutput { get { return iLED.Value; } }

			/// <summary>
			/// Tick values are returned as the text of their fields, while mV values are returned
			/// as floats.
			/// </summary>
			public float MvOnLongTape { get { return mVOnLongTapeRun.Value; } }
			public float MvOnMotorStart { get { return mVOnMotorStart.Value; } }
			public string TkOnMotorStart { get { return tkOnMotorStart.Text; } }
			public float MvOnMotorStop { get { return mVOnMotorStop.Value; } }
			public string TkOnMotorStop { get { return tkOnMotorStop.Text; } }
			public float MvOnZero { get { return mVOnZero.Value; } }
			public string TicksOnZero { get { return tKOnZero.Text; } }
			public float MvOnStart { get { return mVOnStart.Value; } }
			public string TicksOnStart { get { return tKOnStart.Text; } }
			public float MvOnEnd { get { return mVOnEnd.Value; } }
			public string TicksOnEnd { get { return tKOnEnd.Text; } }
			public float RRA { get { return rra.Value; } }

			/// <summary>
			/// The latched variants read a second set of fields with the same shape.
			/// </summary>
			public float LatchedMvOnMotorStart { get { return latched_mVOnMotorStart.Value; } }
			public string LatchedTkOnMotorStart { get { return latched_tkOnMotorStart.Text; } }
			public float LatchedMvOnMotorStop { get { return latched_mVOnMotorStop.Value; } }
			public string LatchedTkOnMotorStop { get { return latched_tkOnMotorStop.Text; } }
			public float LatchedMvOnZero { get { return latched_mVOnZero.Value; } }
			public string LatchedTicksOnZero { get { return latched_tKOnZero.Text; } }
			public float LatchedMvOnStart { get { return latched_mVOnStart.Value; } }
			public string LatchedTicksOnStart { get { return latched_tKOnStart.Text; } }
			public float LatchedMvOnEnd { get { return latched_mVOnEnd.Value; } }
			public string LatchedTicksOnEnd { get { return latched_tKOnEnd.Text; } }

			/// <summary>
			/// Voltage drop per 1000 ticks between the latched start and end points: dv is start
			/// minus end in mV, and dt is end minus start ticks divided by 1000. For example, 500
			/// mV to 300 mV over ticks 1000 to 3000 gives 200 / 2 = 100. Equal ticks or a rising
			/// voltage give 0.
			/// </summary>
			public float LatchedDvDt
			{
				get
				{
					float dv = latched_mVOnStart.Value - latched_mVOnEnd.Value;
					float dt = (float)(latched_tKOnEnd.Value - latched_tKOnStart.Value);
					float DvDt = 0f;

					if (dt > 0f)
					{
						dt = dt / 1000.0f;
						DvDt = dv / dt;
						if (DvDt < 0) DvDt = 0.0f;
					}

					return DvDt;
				}
			}

			/// <summary>
			/// Tick values are unsigned, so an end tick below the start wraps to a large value
			/// instead of going negative.
			/// </summary>
			public uint LatchedDeltaT { get { return latched_tKOnEnd.Value - latched_tKOnStart.Value; } }
			/// <summary>
			/// Clamped at 0 when the voltage rose.
			/// </summary>
			public float LatchedDeltaV { get { return Math.Max((latched_mVOnStart.Value - latched_mVOnEnd.Value), 0f); } }

			#endregion

			#region CTOR

			public IOCardDat_H2SSensor(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg)
				: base(pIObj, id, offset, index, hCfg)
			{ }

			/// <summary>
			/// This constructor sets isSensor1 to true for index 0, and _getConfig uses it to pick
			/// sub-card 0 or 1.
			/// </summary>
			public IOCardDat_H2SSensor(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
				: base(pIObj, id, offset, index, fi)
			{
				isSensor1 = (index == 0);
			}

			#endregion

			#region overrides

			public override string ToString()
			{
				// Ordinal is shown one-based.
				return string.Format("H2S Sensor {0}", Ordinal + 1);
			}

			/// <summary>
			/// Returns whole thousands of elapsed minus ticks as text, or "0" when elapsed is not
			/// greater, so the unsigned subtraction never wraps. For example, elapsed 5500 and
			/// ticks 2000 give "3".
			/// </summary>
			private static string _calculateTime(UInt32 elapsed, UInt32 ticks)
			{
				if (elapsed > ticks)
				{
					return string.Format("{0}", (elapsed - ticks) / 1000);
				}

				else
					return "0";
			}
			#endregion

			#region STATIC DATA

			/// <summary>
			/// Five entries with null at both ends.
			/// </summary>
			private static string[] failCodeText = new string[] {
			null,
			"(Fail Hi)",
			"(Fail Lo)",
			"(Bad Zero)",
			null
			};

			/// <summary>
			/// Thirteen state texts, the last being Unknown.
			/// </summary>
			private static string[] states = new string[] {
			 "Idle",
			 "Motor Run",
			 "Wait Delta Zero",
			 "RAA Only",
			 "RRA & Sample",
			 "RRA Post",
			 "Too Dark",
			 "Long Tape Run",
			 "Auto-Zero",
			 "Zero Fail on Delta",
			 "Zero Fail on Reading",
			 "Zero Fail Dark",
			 "Unknown"
			};
			#endregion
		}
		#endregion

		#region IOCardDat_H2SModule

		/// <summary>
		/// 296 Bytes
		/// </summary>
		public class IOCardDat_H2SModule : IOCardDat
		{
			public const int Sz = 296;

			#region Members

			DTByte numberOfSensorsConnected;
			DTByte numberOfSensorsOnAnalysis;
			DTByte machineState;
			[FieldSize(1, 5)]
			DTBytes padding;
			DTSingle lowTapeAnalog;
			DTUInt32 lowTapeDiscrete;
			/// <summary>
			/// Two sensor records share object id 885 with the H2SSensor setup card. Their index 0
			/// or 1 selects the sub-card in _getConfig.
			/// </summary>
			[ObjectID(885)]
			[DeviceArray(typeof(IOCardDat_H2SSensor), 2)]
			private DTArray<IOCardDat_H2SSensor> sensors;

			#endregion

			#region Properties

			public override edbCardType CardType { get { return edbCardType.H2SModule; } }

			/// <summary>
			/// Resolved on first access and cached. Only an H2SModule nested in a Retrofit results
			/// record gets a non-null config, and a null result is looked up again on the next
			/// access.
			/// </summary>
			public override IOCardCfg Config
			{
				get
				{
					if (configReference == null) configReference = getConfig();
					return configReference;
				}
			}

			public byte NumberOfSensorsConnected { get { return numberOfSensorsConnected.Value; } }
			public byte NumberOfSensorsOnAnalysis { get { return numberOfSensorsOnAnalysis.Value; } }
			/// <summary>
			/// Out-of-range state codes fall back to the last entry, Unknown. Texts repeat, so
			/// codes 0 and 4 both show Idle, and 6 and 7 both show Motor Run.
			/// </summary>
			public string MachineState { get { return machineState.Value < machineStateText.Length ? machineStateText[machineState.Value] : machineStateText[machineStateText.Length - 1]; } }
			public float LowTapeAnalog { get { return lowTapeAnalog.Value; } }
			public uint LowTapeDiscrete { get { return lowTapeDiscrete.Value; } }

			public IOCardDat_H2SSensor Sensor1 { get { return sensors[0]; } }
			public IOCardDat_H2SSensor Sensor2 { get { return sensors[1]; } }

			#endregion

			#region CTOR

			public IOCardDat_H2SModule(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg)
				: base(pIObj, id, offset, index, hCfg)
			{ }

			public IOCardDat_H2SModule(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
				: base(pIObj, id, offset, index, fi)
			{ }

			#endregion

			#region overrides

			/// <summary>
			/// Reaches the Retrofit setup card through the parent results record and returns its
			/// H2SCard.
			/// </summary>
			private IOCardCfg getConfig()
			{
				if (this.Parent is IOCardDat_Retrofit)
				{
					IOCardDat_Retrofit ioDat = this.Parent as IOCardDat_Retrofit;
					IOCardCfg_Retrofit ioCfg = ioDat.Config as IOCardCfg_Retrofit;
					return ioCfg.H2SCard as IOCardCfg;
				}
				else
					return null;
			}

			public override string ToString()
			{
				return ("H2S Module");
			}
			#endregion

			#region STATIC DATA
			private static string[] machineStateText = new string[] {
			 "Idle",
			 "Long Tape Init.",
			 "Long Tape Wait Complete",
			 "Long Tape Zero",
			 "Idle",
			 "Motor Start",
			 "Motor Run",
			 "Motor Run",
			 "Check Start",
			 "Hunting",
			 "Analysis",
			 "Forced Move",
			 "Wait min. time",
			 "Unknown"
			};
			#endregion
		}
		#endregion

		#region IOCardDat_Retrofit
		/// <summary>
		/// 312 Bytes
		/// </summary>
		public class IOCardDat_Retrofit : IOCardDat
		{
			public const int Sz = 312;

			DTUInt32 cardStatus;
			[ObjectID(72)]
			DTSingle degreesC;
			[ObjectID(925)]
			DTSingle vRefMv;
			/// <summary>
			/// LowTapeIsAnalog reads element 0 of this word and StepperDisabled reads element 1.
			/// </summary>
			[BitField(1, 1)]
			DTBitFields<UInt32> cfgStatus;
			DTUInt16 discreteInputs;
			DTUInt16 discreteOutputs;
			DTUInt16 dac1;
			DTUInt16 dac2;
			DTUInt16 pwm1;
			DTUInt16 pwm2;
			/// <summary>
			/// The nested H2S module results live here under object id 919, and
			/// IOCardDat_H2SModule.Config resolves through this parent.
			/// </summary>
			[ObjectID(919)]
			IOCardDat_H2SModule h2sApp;

			public bool LowTapeIsAnalog { get { return cfgStatus[0] != 0; } }
			public bool StepperDisabled { get { return cfgStatus[1] != 0; } }

			public override edbCardType CardType { get { return edbCardType.Retrofit; } }
			public IOCardDat_H2SModule H2SModule { get { return h2sApp; } }

			#region CTOR

			public IOCardDat_Retrofit(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg)
				: base(pIObj, id, offset, index, hCfg)
			{ }

			public IOCardDat_Retrofit(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
				: base(pIObj, id, offset, index, fi)
			{ }

			#endregion

			#region overrides

			public override string ToString()
			{
				return ("Retrofit Data");
			}

			#endregion

		}
		#endregion

		#region IOCardDat_TCDSensor
		/// <summary>
		/// 92 Bytes
		/// </summary>
		public class IOCardDat_TCDSensor : IOCardDat
		{
			public const int Sz = 92;

			DTUInt32 cardStatus;
			[ObjectID(72)]
			DTSingle degreesC;
			[ObjectID(925)]
			DTSingle vRefMv;
			/// <summary>
			/// Three sensor statistics blocks in order, exposed as Sensor1 to Sensor3.
			/// </summary>
			IOCardDat_SensorStats stats1;
			IOCardDat_SensorStats stats2;
			IOCardDat_SensorStats stats3;
			DTSingle mvdd;
			DTSingle noise;
			DTUInt16 dac1;
			DTUInt16 dac2;
			DTUInt16 dac3;
			DTUInt16 spare;

			public UInt32 CardStatus { get { return cardStatus.Value; } }
			public float CardTemperature { get { return degreesC.Value; } }
			public IOCardDat_SensorStats Sensor1 { get { return stats1; } }
			public IOCardDat_SensorStats Sensor2 { get { return stats2; } }
			public IOCardDat_SensorStats Sensor3 { get { return stats3; } }
			public float MVDD { get { return mvdd.Value; } }
			public float Noise { get { return noise.Value; } }
			public ushort DAC1 { get { return dac1.Value; } }
			public ushort DAC2 { get { return dac2.Value; } }
			public ushort DAC3 { get { return dac3.Value; } }

			#region CTOR

			public IOCardDat_TCDSensor(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg)
				: base(pIObj, id, offset, index, hCfg)
			{ }

			public IOCardDat_TCDSensor(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
				: base(pIObj, id, offset, index, fi)
			{ }

			#endregion

			#region overrides

			public override string ToString()
			{
				return ("TCD Sensor");
			}

			#endregion
		}
		#endregion

		#region IOCardDat_OvenController
		/// <summary>
		/// 60 Bytes
		/// </summary>
		public class IOCardDat_OvenController : IOCardDat
		{
			public const int Sz = 60;

			DTUInt32 cardStatus;
			[ObjectID(72)]
			DTSingle degreesC;
			[ObjectID(925)]
			DTSingle vRefMv;
			IOCardDat_SensorStats stats1;
			IOCardDat_SensorStats stats2;
			DTSingle pwm1;
			DTSingle pwm2;

			public UInt32 CardStatus { get { return cardStatus.Value; } }
			public float CardTemperature { get { return degreesC.Value; } }
			public IOCardDat_SensorStats Sensor1 { get { return stats1; } }
			public IOCardDat_SensorStats Sensor2 { get { return stats2; } }
			public float PWM1 { get { return pwm1.Value; } }
			public float PWM2 { get { return pwm2.Value; } }

			#region CTOR

			public IOCardDat_OvenController(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg)
				: base(pIObj, id, offset, index, hCfg)
			{ }

			public IOCardDat_OvenController(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
				: base(pIObj, id, offset, index, fi)
			{ }

			#endregion

			#region overrides

			public override string ToString()
			{
				return ("Oven Controller");
			}

			#endregion
		}
		#endregion

		#region IOCardDat_ValveDriver
		/// <summary>
		/// 8 Bytes
		/// </summary>
		public class IOCardDat_ValveDriver : IOCardDat
		{
			public const int Sz = 8;

			DTUInt32 cardStatus;
			[ObjectID(72)]
			DTSingle degreesC;
			[ObjectID(925)]
			DTSingle vRefMv;
			/// <summary>
			/// Elements 0 to 5 of stateFlags map to Valve1 to Valve6, and the same elements of
			/// faultFlags map to Fault1 to Fault6. Elements 6 and 7 are not exposed.
			/// </summary>
			DTBits<byte> stateFlags;
			DTBits<byte> faultFlags;
			DTByte spare1;
			DTByte spare2;

			public UInt32 CardStatus { get { return cardStatus.Value; } }
			public float CardTemperature { get { return degreesC.Value; } }
			public bool Valve1 { get { return stateFlags[0]; } }
			public bool Valve2 { get { return stateFlags[1]; } }
			public bool Valve3 { get { return stateFlags[2]; } }
			public bool Valve4 { get { return stateFlags[3]; } }
			public bool Valve5 { get { return stateFlags[4]; } }
			public bool Valve6 { get { return stateFlags[5]; } }
			public bool Fault1 { get { return faultFlags[0]; } }
			public bool Fault2 { get { return faultFlags[1]; } }
			public bool Fault3 { get { return faultFlags[2]; } }
			public bool Fault4 { get { return faultFlags[3]; } }
			public bool Fault5 { get { return faultFlags[4]; } }
			public bool Fault6 { get { return faultFlags[5]; } }

			#region CTOR

			public IOCardDat_ValveDriver(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg)
				: base(pIObj, id, offset, index, hCfg)
			{ }

			public IOCardDat_ValveDriver(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
				: base(pIObj, id, offset, index, fi)
			{ }

			#endregion

			#region overrides

			public override string ToString()
			{
				return ("Valve driver data");
			}

			#endregion
		}
		#endregion
	}
}
