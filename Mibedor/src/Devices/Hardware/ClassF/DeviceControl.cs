/*
 * Maps a fixed 0x64-byte device control block and builds the tree of items shown for it.
 * GetActiveChildren reads three other sections of the same application: the application setup for
 * virtual input names, the IO card list to count H2S and retrofit cards, and the analyses list.
 * Those sections must be loaded before it runs. Each child it creates points back into this block
 * through a field's ByteOffset plus a bit or byte index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		//------------------------------------------------------------------------------

		class DeviceControl : DeviceSection, IBitArray
		{
			/// <summary>
			/// Block size in bytes; AccessSize returns the same 0x64 literal, so the two must
			/// change together.
			/// </summary>
			public const int Sz = 0x64;
			DTUInt32 pseudoInputs;
			DTUInt32 systemFlags;

			/// <summary>
			/// One command byte per analysis, addressed as analysisCmds.ByteOffset plus the
			/// analysis index in GetActiveChildren.
			/// </summary>
			[FieldSize(1, 20)]
			DTBytes analysisCmds;

			[ObjectID(576)]
			[CrossReference(SectionCode.Setup_Periodic_Sampling)]
			DTBits<ulong> trendResetFlags;

			/// <summary>
			/// Eight floats four bytes apart; GetActiveChildren places entry i at ByteOffset + i *
			/// 4, so entry 3 sits at ByteOffset + 12.
			/// </summary>
			[ObjectID(642)]
			[FieldSize(4, 8)]
			DTSingles pseudoAIs;

			[ObjectID(647)]
			DTUInt32 userSignature;

			DTUInt64 outputForceOff;
			DTUInt64 outputForceOn;

			[ObjectID(702)]
			DTByte month;
			[ObjectID(703)]
			DTByte dayOfMonth;
			[ObjectID(704)]
			DTByte year;
			[ObjectID(705)]
			DTByte hour;
			[ObjectID(706)]
			DTByte minute;
			[ObjectID(710)]
			DTByte second;
			[ObjectID(746)]
			DTByte dayOfWeek;
			DTByte padding;
			[ObjectID(745)]
			DTUInt32 siteID;

			public DeviceControl(IDeviceApplication pIApp) : base(pIApp, 390, SectionCode.Device_Control, 35, 0)
			{
			}

			public override IDeviceObject[] GetActiveChildren()
			{
				List<IDeviceObject> children = new List<IDeviceObject>();
				// Setup_Application has to resolve to Parameters here, since pm is dereferenced
				// without a check.
				Parameters pm = App[SectionCode.Setup_Application] as Parameters;

				// Bits 0 to 15 of pseudoInputs, each named after the virtual DI at the same index.
				for (int i = 0; i < 16; i++)
					children.Add(new DTBit(this, (pm.VirtualDIs.GetAbsObject(i) as IAcanthaIOChannelCfg).Name, pseudoInputs.ByteOffset, i));
				DTComponentGroup cg0 = new DTComponentGroup(this, 898, pseudoInputs.ByteOffset, -1, children);

				children.Clear();
				for (int i = 0; i < 8; i++)
				{
					uint ofs = (uint)(pseudoAIs.ByteOffset + i * 4);
					children.Add(new DTSingle(this, (pm.VirtualAIs.GetAbsObject(i) as IAcanthaIOChannelCfg).Name, ofs, i, null));
				}
				DTComponentGroup cg1 = new DTComponentGroup(this, 900, pseudoAIs.ByteOffset, -1, children);

				children.Clear();
				children.Add(cg0);
				children.Add(cg1);
				// systemFlags bits 0 to 4 are always listed; the higher bits depend on the
				// installed cards and the analyses.
				children.Add(new DTBit(this,393, systemFlags.ByteOffset, 0));
				children.Add(new DTBit(this,394, systemFlags.ByteOffset, 1));
				children.Add(new DTBit(this,422, systemFlags.ByteOffset, 2));
				children.Add(new DTBit(this,423, systemFlags.ByteOffset, 3));
				children.Add(new DTBit(this,693, systemFlags.ByteOffset, 4));

				IOCards cards = App[SectionCode.Setup_IOChannels] as IOCards;
				int h2sModules = 0;
				for(int i = 0; i < cards.Array.Count; i++)
					if (cards.Array[i] is IOCardCfg_H2SModule || cards.Array[i] is IOCardCfg_Retrofit)
						h2sModules++;


				// A single card uses bit 5 with the plain name, while several cards use bits 8
				// upward with numbered names; three cards give bits 8, 9 and 10, named #1 to #3.
				if (h2sModules == 1)
					children.Add(new DTBit(this, 395, systemFlags.ByteOffset, 5));
				else if (h2sModules > 1) {
					for(int i = 0; i < h2sModules; i++)
						children.Add(new DTBit(this, $"{Language.Name(395)} #{i + 1}", systemFlags.ByteOffset, i + 8));
				}

				// Four groups of two bits, at bits 12 + 2i and 13 + 2i: group #1 holds bits 12 and
				// 13, and group #4 holds bits 18 and 19.
				for (int i = 0; i < 4; i++)
				{
					List<IDeviceObject> items = new List<IDeviceObject>();
					items.Add(new DTBit(this, Language.Name(260), systemFlags.ByteOffset, i * 2 + 12));
					items.Add(new DTBit(this, Language.Name(261), systemFlags.ByteOffset, i * 2 + 13));
					children.Add(new DTComponentGroup(this, $"{Language.Name(902)} #{i + 1}", systemFlags.ByteOffset, -1, items));
				}

				IHybridAnalyses anas = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
				// Each analysis gets bits 0, 2 and 3 of its own command byte; analysis 2 uses the
				// byte at analysisCmds.ByteOffset + 2.
				for (int i = 0; i < anas.Array.Count; i++)
				{
					uint bt = (uint)(analysisCmds.ByteOffset + i);
					children.Add(new DTBit(this, $"{anas.Array[i].ObjectName} {Language.Name(400)}", bt, 0));
					children.Add(new DTBit(this, $"{anas.Array[i].ObjectName} {Language.Name(401)}", bt, 2));
					children.Add(new DTBit(this, $"{anas.Array[i].ObjectName} {Language.Name(402)}", bt, 3));
				}

				children.Add(siteID);
				children.Add(month);
				children.Add(dayOfMonth);
				children.Add(year);
				children.Add(hour);
				children.Add(minute);
				children.Add(second);
				children.Add(dayOfWeek);

				return children.ToArray();
			}

			public override ushort AccessSize(int recordCount)
			{
				return 0x64;
			}

			public bool this[int index] { get { return false; } set { } }
		}
	}
}
