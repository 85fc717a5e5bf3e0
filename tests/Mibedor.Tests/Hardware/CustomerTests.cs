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
    }
}
