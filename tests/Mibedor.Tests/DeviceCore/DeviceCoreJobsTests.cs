/*
 * Tests for the shared device utilities: the built-in language table and language files read from
 * a stream, unit conversion by category and option index, polynomial fitting, Intel hex parsing
 * into a memory image, and the stream and text helpers. Language keeps its tables in static state,
 * so each language test calls Initialize first to start from the built-in table. The test that
 * loads a file puts that state back when it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Xunit;

namespace Mibedor.Tests.DeviceCore
{
    public class LanguageTableTests
    {
        [Fact]
        public void NamesAndDescriptionsComeFromTheBuiltInTableByIndexAndContext()
        {
            // A null stream gives the built-in table alone, so the checks below do not depend on a
            // file loaded by an earlier test.
            Language.Initialize(null, "1.0");

            Assert.Equal("Invalid", Language.Name(244));
            Assert.Equal("Alarms", Language.Name(243, DeviceContext.Hybrid));
            Assert.Equal("Response to unknown or unmanaged items within the system", Language.Desc(244));
            // An index past the table falls back to the "Invalid" entry.
            Assert.Equal("Invalid", Language.Name(100000));
        }

        [Fact]
        public void AStreamWithoutTheLanguageHeaderKeepsTheBuiltInTableAndIsClosed()
        {
            MemoryStream ms = new MemoryStream(Encoding.ASCII.GetBytes("not a language file"));
            // Text without the language header is rejected, yet Initialize still closes the
            // stream, which is what the CanRead check below relies on.
            Language.Initialize(ms, "1.0");

            Assert.Equal("Invalid", Language.Name(244));
            Assert.False(ms.CanRead);
        }

        [Fact]
        public void LoadLanguageOfAnUnknownNameKeepsTheCurrentDefault()
        {
            Language.Initialize(null, "1.0");

            // LoadLanguage returns false for a name no loaded collection carries, and the built-in
            // text is still served afterwards.
            Assert.False(Language.LoadLanguage("Klingon"));
            Assert.Equal("Invalid", Language.Name(244));
        }

        /// <summary>
        /// A published language file whose first language was written by a build with one more
        /// value in an enum still offers every language it holds.
        /// </summary>
        [Fact]
        public void ALanguageFileFromABuildWithMoreEnumValuesOffersEveryLanguage()
        {
            const string vid = "13FC2BB3-E5AF-4A0E-BC8D-F5962D5664D4";
            // A collection given one extra item in its first enum, so its saved form is longer
            // than the current build's enum would write.
            Language.Collection newer = new Language.Collection(vid, "9.9") { LanguageName = "Deutsch" };
            Language.EnumItem ei = newer.EItems[0];
            ei.Items = ei.Items.Concat(new[] { new Language.Item("Neu") }).ToArray();
            MemoryStream ms = new MemoryStream();
            // The header text comes first, then 2, matching the two collections saved after it.
            Serialization.WriteUnicode("F3BCFE30-784F-4FDE-B31C-8E613F5E669F", ms);
            Serialization.Write(2, ms);
            newer.Save(ms);
            // The second collection follows directly, so finding it by name shows that reading
            // stepped over the first collection's extra item.
            new Language.Collection(vid, "9.9") { LanguageName = "Francais" }.Save(ms);
            try
            {
                Language.Initialize(ms, "1.0");
                Language.LoadLanguage("Francais");

                Assert.Equal("Francais", Language.CurrentLanguageName);
            }
            finally
            {
                // Language is static: restore the built-in table, then clear the private loaded
                // list through reflection so Deutsch and Francais do not reach later tests.
                Language.Initialize(null, "1.0");
                typeof(Language).GetField("languages", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            }
        }
    }

    public class UnitsTests
    {
        [Fact]
        public void TemperatureConvertsThroughCelsiusAndOtherCategoriesByFactors()
        {
            // Temperature options: 0 Celsius, 1 Fahrenheit, 2 Kelvin, 3 Rankine.
            Assert.Equal(212.0, Units.Convert(Units.Category.Temperature, 0, 1, 100.0), 6);
            // 273.15 K is 0 °C.
            Assert.Equal(0.0, Units.Convert(Units.Category.Temperature, 2, 0, 273.15), 6);
            // 0 °C is 273.15 K, and 273.15 × 1.8 = 491.67 °R.
            Assert.Equal(491.67, Units.Convert(Units.Category.Temperature, 0, 3, 0.0), 6);
            // One atmosphere in kPa.
            Assert.Equal(101.325, Units.Convert(Units.Category.Pressure, 0, (byte)Units.Pressure.kPa, 1.0), 3);
            Assert.Equal("kPa", Units.GetName(Units.Category.Pressure, (byte)Units.Pressure.kPa));
        }

        [Fact]
        public void AnOptionOutsideTheListLeavesTheValueUnchanged()
        {
            // Option 200 names no pressure unit, so Convert hands the value back as it came.
            Assert.Equal(42.0, Units.Convert(Units.Category.Pressure, 0, 200, 42.0));
        }

        [Fact]
        public void FlowRatesAndEngineeringPrefixesConvertByTheirFactors()
        {
            // Flow options: 0 liters/second, 6 cubic yards/second. A cubic yard is 764.55 liters.
            Assert.Equal(764.554857984, Units.Convert(Units.Category.FlowRate, 6, 0, 1.0), 6);
            // Prefix options: 7 Milli, 10 One, 13 Kilo.
            Assert.Equal(1000.0, Units.Convert(Units.Category.EngineeringPrefix, 13, 10, 1.0), 6);
            // Going from Milli to One scales by a thousandth, so this is checked to nine decimals.
            Assert.Equal(0.001, Units.Convert(Units.Category.EngineeringPrefix, 7, 10, 1.0), 9);
        }
    }

    public class PolyCalcsTests
    {
        [Fact]
        public void ThreeSamplesOfAQuadraticGiveItsCoefficients()
        {
            // y = 1 + x + x^2 at x = 0, 1, 2.
            float[] coeff = new float[PolyCalcs.CoeffSz];
            // The samples check out: 1+0+0 = 1, 1+1+1 = 3, 1+2+4 = 7; ModelLine fills coeff in
            // place.
            PolyCalcs.ModelLine(new int[] { 1, 3, 7 }, coeff);
            // Every coefficient of 1 + x + x^2 is 1, so each slot is compared with 1 to four
            // decimals.
            for (int i = 0; i < coeff.Length; i++)
                Assert.Equal(1.0, coeff[i], 4);
        }
    }

    public class IntelHexFileTests
    {
        [Fact]
        public void RecordsBuildAMemoryImageWithGapsFilledWith0xFF()
        {
            // Each checksum is the two's complement of the byte sum: 04+41+42+43+44 = 0x10E, low
            // byte 0x0E, gives F2; 02+08+31+32 = 0x6D gives 93.
            string hex =
                ":0400000041424344F2\r\n" +      // "ABCD" at 0x0000
                ":02000800313293\r\n" +          // "12" at 0x0008
                ":00000001FF\r\n";
            List<IntelHexFile.Record> records = IntelHexFile.GetRecords(Encoding.ASCII.GetBytes(hex));
            byte[] image = IntelHexFile.CreateMemoryImage(records);

            // The image runs from address 0 to the last byte at 9, so it is 10 long; addresses 4
            // to 7, written by no record, hold 0xFF.
            Assert.Equal(10, image.Length);
            Assert.Equal(new byte[] { 0x41, 0x42, 0x43, 0x44, 0xFF, 0xFF, 0xFF, 0xFF, 0x31, 0x32 }, image);
            Assert.Equal("ABCD", IntelHexFile.FindString(image, "AB", 2));
            // BinaryToString gives two uppercase hex digits per byte, so the first six characters
            // are the bytes of "ABC".
            Assert.Equal("414243", IntelHexFile.BinaryToString(image, 0).Substring(0, 6));
        }

        [Fact]
        public void AMissingFileGivesNoRecords()
        {
            Assert.Null(IntelHexFile.GetRecords(Path.Combine(Path.GetTempPath(), "no-such-firmware.hex")));
            // An empty path also gives null, not an empty list.
            Assert.Null(IntelHexFile.GetRecords(string.Empty));
        }
    }

    public class StreamAndTextTests
    {
        [Fact]
        public void ANegativeSByteReadsBackAsWritten()
        {
            MemoryStream ms = new MemoryStream();
            Serialization.Write((sbyte)-5, ms);
            // Rewind before reading, since the write leaves the position at the end.
            ms.Seek(0, SeekOrigin.Begin);

            Assert.Equal((sbyte)-5, Serialization.ReadSByte(ms));
        }

        [Fact]
        public void ZeroTerminatedStringsAreReadOneAfterAnother()
        {
            MemoryStream ms = new MemoryStream(Encoding.ASCII.GetBytes("GC\0H2S\0"));

            // Each call consumes its terminator, so the second call starts at "H2S".
            Assert.Equal("GC", Miscellaneous.StreamToString(ms));
            Assert.Equal("H2S", Miscellaneous.StreamToString(ms));
        }

        [Fact]
        public void TwoDigitHoursAreReadWhole()
        {
            // 12 × 3600 + 30 × 60 + 15 = 45015 seconds.
            Assert.Equal(45015f, Miscellaneous.StringToSeconds("12:30:15"));
        }
    }
}
