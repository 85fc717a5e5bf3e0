/*
 * Checks how a DeviceSection maps its declared DT members onto a byte image. Offsets are taken in
 * declaration order, typed values are read, unchanged bytes are written back and stored counts
 * drive arrays. The tests also cover the constructor's size check, change logging, bit views and
 * text sizing. FakeApp stands in for the owning application through a RealProxy, so sections are
 * built without a device. Image builds the 64-byte little-endian image TestSection reads, and the
 * expected offsets are running totals of the member sizes in the field comments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Mibedor.Devices;
using Xunit;

namespace Mibedor.Tests.DeviceModel
{
	public class DeviceSectionImageTests
	{
		/// <summary>
		/// The application a section lives in: access keys as the device classes build them
		/// (area code in bits 25..31) and a log of the changes reported by SetDirty.
		/// </summary>
		private class FakeApp : RealProxy
		{
			/// <summary>
			/// Argument arrays of each LogChange call in order: the changed value, its old value
			/// and its new value, as the change test reads them.
			/// </summary>
			public readonly List<object[]> Changes = new List<object[]>();

			public FakeApp() : base(typeof(IDeviceApplication)) { }

			public IDeviceApplication App => (IDeviceApplication)GetTransparentProxy();

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				Type rt = ((MethodInfo)call.MethodBase).ReturnType;
				// Value-type methods get a boxed default, since a null return from the proxy
				// cannot be unboxed into them.
				object ret = rt.IsValueType && rt != typeof(void) ? Activator.CreateInstance(rt) : null;
				// For example, a section whose NativeCode is 19, asked for id 5, gets (19 << 25) |
				// 5, the same form as the va bytes in Image.
				if (call.MethodName == "CreateKey" && call.Args[0] is IDeviceSection)
					ret = (((IDeviceSection)call.Args[0]).NativeCode << 25) | ((uint)call.Args[1] & 0x01FFFFFF);
				else if (call.MethodName == "LogChange")
					Changes.Add(call.Args);
				return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// Six bytes per item, a Single then a UInt16, which is why array slots sit 6 apart.
		/// </summary>
		public class Record : DeviceObject
		{
			[ObjectID(13)] private DTSingle level;
			private DTUInt16 ticks;

			public Record(IDeviceObject pIObj, int id, uint ofs, int idx, FieldInfo fi) : base(pIObj, id, ofs, idx, fi) { }

			public DTSingle Level => level;
			public DTUInt16 Ticks => ticks;
		}

		/// <summary>
		/// A configuration section laid out like the device sections: members in declaration order.
		/// </summary>
		private class TestSection : DeviceSection
		{
			/// <summary>
			/// 4+1+2+8+18+1+8+4+12+6 = 64, the member sizes in declaration order.
			/// </summary>
			internal const int Sz = 64;

			private DTUInt32 serial;                                                        // 0
			/// <summary>
			/// Bits 0 and 3 of mode become its two DTBit children, in that order.
			/// </summary>
			[ExtendedField(false, 400, edbDataTypeCode.Bit0, 401, edbDataTypeCode.Bit3)]
			private DTByte mode;                                                            // 4
			private DTInt16 temp;                                                           // 5
			/// <summary>
			/// Four characters of two bytes each, so the name takes 8 bytes.
			/// </summary>
			[FieldSize(2, 4)] private DTANSIString name;                                    // 7
			[DeviceArray(typeof(Record), 3, CountSerializationType.None, false, false)]
			private DTArray<Record> records;                                                // 15, 3 x 6
			/// <summary>
			/// Group 0 is the low 3 bits and group 1 the next 5, filling the byte.
			/// </summary>
			[BitField(3, 5)] private DTBitFields<byte> ids;                                 // 33
			[FieldSize(4, 2)] private DTSingles gains;                                      // 34
			private DTTimestamp stamp;                                                      // 42
			private DTDecimal accum;                                                        // 46
			private DTVariableAttribute va;                                                 // 58

			public TestSection(IDeviceApplication app) : base(app, 225, SectionCode.Setup_Application, 19, 0) { }

			public DTUInt32 Serial => serial;
			public DTByte Mode => mode;
			public DTInt16 Temp => temp;
			public DTANSIString Name => name;
			public DTArray<Record> Records => records;
			public DTBitFields<byte> Ids => ids;
			public DTSingles Gains => gains;
			public DTTimestamp Stamp => stamp;
			public DTDecimal Accum => accum;
			public DTVariableAttribute Va => va;
		}

		/// <summary>
		/// Same members as TestSection, with a size that does not match them.
		/// </summary>
		private class MisSizedSection : DeviceSection
		{
			/// <summary>
			/// The members need 4 + 2 = 6 bytes, not 5, so constructing this section throws.
			/// </summary>
			internal const int Sz = 5;
			private DTUInt32 serial;
			private DTUInt16 ticks;

			public MisSizedSection(IDeviceApplication app) : base(app, 225, SectionCode.Setup_Application, 19, 0) { }
		}

		/// <summary>
		/// A list whose count is stored before its slots, followed by one more member.
		/// </summary>
		private class ListSection : DeviceSection
		{
			/// <summary>
			/// A 4-byte count, three 6-byte slots and the one-byte tail: 23 bytes.
			/// </summary>
			internal const int Sz = 4 + 3 * 6 + 1;

			[DeviceArray(typeof(Record), 3, true, true, true)]
			private DTArray<Record> records;
			private DTByte tail;

			public ListSection(IDeviceApplication app) : base(app, 225, SectionCode.Setup_Application, 19, 0) { }

			public DTArray<Record> Records => records;
			public DTByte Tail => tail;
		}

		private static byte[] Image()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);           // little endian, like the device
			w.Write(0x01020304u);                            // serial
			w.Write((byte)0x09);                             // mode: bits 0 and 3 set
			w.Write((short)-300);                            // temp
			// Each character is two bytes, low byte first, and zeros pad the rest of the 8 bytes.
			w.Write(new byte[] { (byte)'G', 0, (byte)'C', 0, 0, 0, 0, 0 });   // name "GC"
			for (int i = 0; i < 3; i++)
			{
				w.Write(1.5f * (i + 1));                       // records[i].Level
				w.Write((ushort)(100 + i));                    // records[i].Ticks
			}
			// (7 << 3) | 5 = 0x3D.
			w.Write((byte)((7 << 3) | 5));                   // ids: group 0 = 5 (3 bits), group 1 = 7 (5 bits)
			w.Write(2.25f); w.Write(-4f);                     // gains
			// 86400 seconds is one day after 1970-01-01.
			w.Write(86400u);                                 // stamp: 1970-01-02
			w.Write(0u); w.Write(250L);                      // accum 250
			w.Write((19u << 25) | 5u); w.Write((ushort)0x7000); // va: area 19, offset 5
			return ms.ToArray();
		}

		[Fact]
		public void SectionReadsTypedValuesFromItsImageAndWritesChangesBack()
		{
			FakeApp app = new FakeApp();
			TestSection sec = new TestSection(app.App);
			byte[] image = Image();

			sec.Read(new MemoryStream(image));

			Assert.Equal(0x01020304u, sec.Serial.Value);
			Assert.Equal(-300, sec.Temp.Value);
			Assert.Equal("GC", sec.Name.Value);
			Assert.Equal(3f, sec.Records[1].Level.Value);
			Assert.Equal(102, sec.Records[2].Ticks.Value);
			Assert.Equal(5u, sec.Ids[0]);
			Assert.Equal(7u, sec.Ids[1]);
			Assert.Equal(-4f, sec.Gains[1]);
			Assert.Equal(new DateTime(1970, 1, 2), sec.Stamp.Value);
			Assert.Equal(250m, sec.Accum.Value);
			Assert.Equal(19u, sec.Va.AreaCode);
			Assert.Equal(5u, sec.Va.AreaOffset);

			// An unchanged section writes back the image it was read from.
			MemoryStream same = new MemoryStream();
			sec.Write(same);
			Assert.Equal(image, same.ToArray());

			// Three edits spread over the image; every other byte must come back as read.
			sec.Records[0].Ticks.Value = 0x0A0B;
			sec.Gains[0] = 1f;
			sec.Ids[1] = 1;
			MemoryStream changed = new MemoryStream();
			sec.Write(changed);
			// A copy of the original with only the edited bytes replaced, so a stray write
			// anywhere else fails the comparison; Ids[1] = 1 makes byte 33 (1 << 3) | 5.
			byte[] expected = (byte[])image.Clone();
			expected[19] = 0x0B; expected[20] = 0x0A;                          // records[0].Ticks at 15 + 4
			Array.Copy(BitConverter.GetBytes(1f), 0, expected, 34, 4);         // gains[0]
			expected[33] = (1 << 3) | 5;                                       // ids
			Assert.Equal(expected, changed.ToArray());
		}

		[Fact]
		public void LayoutFollowsDeclarationOrderAndSizes()
		{
			TestSection sec = new TestSection(new FakeApp().App);

			// 64 bytes are 512 bits.
			Assert.Equal(TestSection.Sz * 8, sec.BitSize);
			Assert.Equal(new uint[] { 0, 4, 5, 7, 15, 33, 34, 42, 46, 58 }, Array.ConvertAll(sec.Children, c => c.ByteOffset));
			// Slots start at 15 and step by 6: 15, 21, 27.
			Assert.Equal(new uint[] { 15, 21, 27 }, Array.ConvertAll(sec.Records.ToArray(), r => r.ByteOffset));
			// Inside slot 1 at 21, Ticks follows the 4-byte Level, at 25.
			Assert.Equal(new uint[] { 21, 25 }, new uint[] { sec.Records[1].Level.ByteOffset, sec.Records[1].Ticks.ByteOffset });
			// Two Singles from 34, 4 bytes apart.
			Assert.Equal(new uint[] { 34, 38 }, Array.ConvertAll(sec.Gains.Children, c => c.ByteOffset));
		}

		[Fact]
		public void StoredCountSetsTheLiveItemsAndEverySlotKeepsItsPlace()
		{
			ListSection sec = new ListSection(new FakeApp().App);
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// Count 2 of 3 slots; the int takes the first 4 bytes.
			w.Write(2);                                       // count
			for (int i = 0; i < 2; i++) { w.Write(0.5f * i); w.Write((ushort)i); }
			w.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });   // the unused slot, padded
			w.Write((byte)0x5A);
			byte[] image = ms.ToArray();

			sec.Read(new MemoryStream(image));

			// Count follows the stored value, not the three slots.
			Assert.Equal(2, sec.Records.Count);
			Assert.Equal(0.5f, sec.Records[1].Level.Value);
			Assert.Equal(0x5A, sec.Tail.Value);
			// GetAbsItem reaches every slot, live or not, at 4 + 6 × index.
			Assert.Equal(new uint[] { 4, 10, 16 }, new uint[] { sec.Records.GetAbsItem(0).ByteOffset, sec.Records.GetAbsItem(1).ByteOffset, sec.Records.GetAbsItem(2).ByteOffset });
			MemoryStream back = new MemoryStream();
			sec.Write(back);
			// The stored count and the unused slot's 0xFF bytes are written back unchanged.
			Assert.Equal(image, back.ToArray());
		}

		[Fact]
		public void SectionWhoseSizeDoesNotMatchItsMembersIsRefused()
		{
			Exception ex = Assert.Throws<Exception>(() => new MisSizedSection(new FakeApp().App));
			Assert.Contains("Sizing test failed", ex.Message);
		}

		[Fact]
		public void ValuesReportChangesOnlyWhenTheyChange()
		{
			FakeApp app = new FakeApp();
			TestSection sec = new TestSection(app.App);
			sec.Read(new MemoryStream(Image()));

			// Assigning the values already read logs nothing and leaves Temp clean.
			sec.Temp.Value = -300;
			sec.Name.Value = "GC";
			Assert.Empty(app.Changes);
			Assert.False(sec.Temp.IsDirty);

			// A real change makes one LogChange call carrying the value, the old -300 and the new
			// 21, and marks Temp dirty.
			sec.Temp.Value = 21;
			Assert.Single(app.Changes);
			Assert.Same(sec.Temp, app.Changes[0][0]);
			Assert.Equal((short)-300, app.Changes[0][1]);
			Assert.Equal((short)21, app.Changes[0][2]);
			Assert.True(sec.Temp.IsDirty);
		}

		[Fact]
		public void BitViewsAndBitFieldGroupsWorkOnTheirValue()
		{
			TestSection sec = new TestSection(new FakeApp().App);
			sec.Read(new MemoryStream(Image()));

			// Children follow the ExtendedField order: index 0 is bit 0, index 1 is bit 3.
			DTBit bit0 = (DTBit)sec.Mode.Children[0], bit3 = (DTBit)sec.Mode.Children[1];
			Assert.True(bit0.Value && bit3.Value);
			bit3.Value = false;
			// 0x09 with bit 3 cleared leaves 0x01.
			Assert.Equal(0x01, sec.Mode.Value);

			// A group keeps only as many bits as it is wide and leaves its neighbour alone.
			sec.Ids[0] = 0xFF;
			// 0xFF cut to 3 bits is 7, and group 1 was already 7, so the byte is (7 << 3) | 7 =
			// 0x3F.
			Assert.Equal(7u, sec.Ids[0]);
			Assert.Equal(7u, sec.Ids[1]);
			Assert.Equal((byte)((7 << 3) | 7), sec.Ids.Value);
		}

		[Fact]
		public void TextFieldsKeepToTheirByteSize()
		{
			TestSection sec = new TestSection(new FakeApp().App);
			sec.Name.Value = "ANALYZER";
			// Assignment keeps only the first four characters, all that the 8-byte field holds.
			Assert.Equal("ANAL", sec.Name.Value);

			MemoryStream ms = new MemoryStream();
			sec.Name.Write(ms);
			// Two bytes per character, low byte first; the size stays 64 bits however long the
			// assigned text was.
			Assert.Equal(new byte[] { (byte)'A', 0, (byte)'N', 0, (byte)'A', 0, (byte)'L', 0 }, ms.ToArray());
			Assert.Equal(64, sec.Name.BitSize);
		}
	}
}
