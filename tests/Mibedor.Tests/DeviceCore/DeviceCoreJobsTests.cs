using System;
using System.Collections.Generic;
using System.IO;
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
            Language.Initialize(ms, "1.0");

            Assert.Equal("Invalid", Language.Name(244));
            Assert.False(ms.CanRead);
        }

        [Fact]
        public void LoadLanguageOfAnUnknownNameKeepsTheCurrentDefault()
        {
            Language.Initialize(null, "1.0");

            Assert.False(Language.LoadLanguage("Klingon"));
            Assert.Equal("Invalid", Language.Name(244));
        }
    }

    public class UnitsTests
    {
        [Fact]
        public void TemperatureConvertsThroughCelsiusAndOtherCategoriesByFactors()
        {
            // Temperature options: 0 Celsius, 1 Fahrenheit, 2 Kelvin, 3 Rankine.
            Assert.Equal(212.0, Units.Convert(Units.Category.Temperature, 0, 1, 100.0), 6);
            Assert.Equal(0.0, Units.Convert(Units.Category.Temperature, 2, 0, 273.15), 6);
            Assert.Equal(491.67, Units.Convert(Units.Category.Temperature, 0, 3, 0.0), 6);
            // One atmosphere in kPa.
            Assert.Equal(101.325, Units.Convert(Units.Category.Pressure, 0, (byte)Units.Pressure.kPa, 1.0), 3);
            Assert.Equal("kPa", Units.GetName(Units.Category.Pressure, (byte)Units.Pressure.kPa));
        }

        [Fact]
        public void AnOptionOutsideTheListLeavesTheValueUnchanged()
        {
            Assert.Equal(42.0, Units.Convert(Units.Category.Pressure, 0, 200, 42.0));
        }
    }

    public class IntelHexFileTests
    {
        [Fact]
        public void RecordsBuildAMemoryImageWithGapsFilledWith0xFF()
        {
            string hex =
                ":0400000041424344F2\r\n" +      // "ABCD" at 0x0000
                ":02000800313293\r\n" +          // "12" at 0x0008
                ":00000001FF\r\n";
            List<IntelHexFile.Record> records = IntelHexFile.GetRecords(Encoding.ASCII.GetBytes(hex));
            byte[] image = IntelHexFile.CreateMemoryImage(records);

            Assert.Equal(10, image.Length);
            Assert.Equal(new byte[] { 0x41, 0x42, 0x43, 0x44, 0xFF, 0xFF, 0xFF, 0xFF, 0x31, 0x32 }, image);
            Assert.Equal("ABCD", IntelHexFile.FindString(image, "AB", 2));
            Assert.Equal("414243", IntelHexFile.BinaryToString(image, 0).Substring(0, 6));
        }

        [Fact]
        public void AMissingFileGivesNoRecords()
        {
            Assert.Null(IntelHexFile.GetRecords(Path.Combine(Path.GetTempPath(), "no-such-firmware.hex")));
            Assert.Null(IntelHexFile.GetRecords(string.Empty));
        }
    }
}
