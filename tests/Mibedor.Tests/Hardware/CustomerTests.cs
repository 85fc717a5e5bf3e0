using System;
using System.IO;

using Mibedor.Devices.Hardware;
using Xunit;

namespace Mibedor.Tests.Hardware
{
    /// <summary>
    /// The customer block of a unit: name and description in "&lt;&lt;...&gt;&gt;" brackets.
    /// </summary>
    public class CustomerTests
    {
        /// <summary>
        /// Customer text loaded from a string gives the name and description, and writing the
        /// block sends that text, not the one held before.
        /// </summary>
        [Fact]
        public void LoadedTextIsWhatTheBlockWrites()
        {
            Customer customer = new Customer();
            customer.Name = "Old";
            customer.Desc = "Before";

            customer.ReadCustomer("<<Gas Works>><<North Line>>");
            MemoryStream block = new MemoryStream();
            customer.WriteCustomer(block);
            block.Seek(0, SeekOrigin.Begin);
            Customer sent = new Customer();
            sent.ReadCustomer(block);

            Assert.Equal("Gas Works", customer.Name);
            Assert.Equal("North Line", sent.Desc);
        }

        /// <summary>
        /// The factory calibration code the program writes to a unit reads back from the unit as
        /// the day it was written.
        /// </summary>
        [Fact]
        public void FactoryCalibrationCodeReadsBackAsItsDay()
        {
            DateTime day = new DateTime(2015, 6, 15);
            Customer unit = new Customer();

            unit.ReadCalCode(new MemoryStream(Customer.CreateCalibrationDateInfo(day)));

            Assert.Equal(day.ToLongDateString(), unit.CalibrationDate);
        }
    }
}
