/*
 * Exercises the hardware Service's product list and application factory, its discovery matching
 * and device-class lookup, the key layout of the class D core, the password block and the parsing
 * of kernel version text. Each test builds its objects through static Service calls or
 * constructors and checks what comes back. Streams written by one object are rewound before a
 * second object reads them. Sections are cross-referenced with XRef before their used state is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Xunit;

namespace Mibedor.Tests.Hardware
{
    /// <summary>
    /// The application factory and the rules it rests on: discovery matching, keys and the
    /// password block.
    /// </summary>
    public class HardwareServiceTests
    {
        /// <summary>
        /// Every listed product creates its application through the factory, and every section
        /// it holds is sized as its Sz says (the section constructor checks that and throws
        /// otherwise).
        /// </summary>
        [Fact]
        public void EveryListedProductCreatesItsApplication()
        {
            List<Discovery> products = Service.ProductList;
            Assert.NotEmpty(products);

            foreach (Discovery product in products)
            {
                IDeviceApplication iApp = Service.CreateApplication(product);

                Assert.True(iApp != null, product.ToString());
                Assert.Same(product, iApp.DiscoveryInfo);
                Assert.True(iApp.Count > 0, product.ToString());
                foreach (IDeviceSection iSec in iApp.ToArray())
                {
                    // Sz may be private, so the lookup includes non-public statics; the (int) cast
                    // unboxes, so an Sz of any type other than int throws here instead of being
                    // compared.
                    System.Reflection.FieldInfo sz = iSec.GetType().GetField("Sz", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    Assert.True(sz != null, iSec.GetType().FullName);
                    // BitSize counts bits and the shift by 3 turns it into bytes, so a 96-bit
                    // section must have an Sz of 12.
                    Assert.Equal((int)sz.GetValue(null), iSec.BitSize >> 3);
                }
            }
        }

        /// <summary>
        /// Discovery matches on the product GUID, a revision range and an option suffix; failing
        /// any one of the three gives no class discovery.
        /// </summary>
        [Fact]
        public void DiscoveryMatchesByGuidRevisionRangeAndOption()
        {
            // Valnoria accepts revisions 1.1.0 to 1.2.9 with no option.
            Guid valnoria = new Guid("1377708B-FA39-417E-AA0D-AA34DF44388F");
            IDeviceCommLink link = Service.GetLink(DeviceClass.ClassD);

            // The revision text is padded with NULs to the 32 characters Discovery takes; 1.2.9 is
            // the top of the accepted range, so it still matches.
            Discovery inRange = new Discovery(link, valnoria, "Rev. 1.2.9".PadRight(32, '\0').ToCharArray());
            Discovery aboveRange = new Discovery(link, valnoria, "Rev. 1.3.0".PadRight(32, '\0').ToCharArray());
            Discovery withOption = new Discovery(link, valnoria, "Rev. 1.1.3-H".PadRight(32, '\0').ToCharArray());
            Discovery otherGuid = new Discovery(link, Guid.NewGuid(), "Rev. 1.1.3".PadRight(32, '\0').ToCharArray());

            // Each revision part takes one byte with the major part highest, so 1.2.9 becomes
            // 0x01_02_09.
            Assert.Equal(0x010209u, inRange.ApplicationRevisionCode);
            Assert.NotNull(Service.GetClassDiscovery(inRange));
            Assert.Equal(DeviceClass.ClassD, Service.GetDeviceClassification(inRange));
            Assert.Null(Service.GetClassDiscovery(aboveRange));
            // 1.1.3 lies inside the range, so the -H option alone causes the refusal.
            Assert.Null(Service.GetClassDiscovery(withOption));
            Assert.Null(Service.GetClassDiscovery(otherGuid));
            Assert.Equal(DeviceClass.Unknown, Service.GetDeviceClassification(otherGuid));
            // With no class match the factory returns null rather than throwing.
            Assert.Null(Service.CreateApplication(otherGuid));
        }

        /// <summary>
        /// A Valnoria flex channel pairs frequency output 1 (terminal 17) with solenoid 1
        /// (discrete output 4): the solenoid is offered while the channel is discrete, and not
        /// while it is analog.
        /// </summary>
        [Fact]
        public void ValnoriaSolenoidFollowsItsFlexChannel()
        {
            IDeviceApplication iApp = Service.CreateApplication(Service.ProductList.Find(d => d.DeviceLink.Class == DeviceClass.ClassD));
            IApplicationIO io = (IApplicationIO)iApp[SectionCode.Setup_IOChannels];
            IDiscreteOuts outs = (IDiscreteOuts)iApp[SectionCode.Setup_Discrete_Output];
            // Both sections are cross-referenced before the first checks, and the outputs again
            // after the toggle, so their used flags follow the channel's new type.
            io.XRef(null);
            outs.XRef(null);
            Assert.Equal(edbChannelType.Discrete, io[17].IOType);
            Assert.True(outs.DiscreteOutputs.IsUsed(4));

            io.ToggleIOType(17);
            outs.XRef(null);

            Assert.Equal(edbChannelType.Frequency, io[17].IOType);
            Assert.False(outs.DiscreteOutputs.IsUsed(4));
        }

        [Fact]
        public void DeviceFilesAreAcceptedOnlyFromKnownOperatingSystems()
        {
            Assert.True(Service.CheckUID("38F1295D-5D51-46E3-8333-8B0B9CD2F69B"));
            Assert.False(Service.CheckUID("00000000-0000-0000-0000-000000000000"));
        }

        [Fact]
        public void KeysCarryTheAccessCodeInTheTopSevenBits()
        {
            // 0xC6000000 is 99 shifted left by 25, and an offset of 0 leaves the low 25 bits
            // clear.
            Assert.Equal(0xC6000000u, Mibedor.Devices.Hardware.ClassD.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassD.OSAccessCode.OS_Id, 0));
            // The offset keeps its low 25 bits only.
            Assert.Equal((34u << 25) | 0x01FFFFFFu, Mibedor.Devices.Hardware.ClassD.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassD.OSAccessCode.Device_Result, 0xFFFFFFFFu));
        }

        [Fact]
        public void PasswordBlockGrantsTheLevelOfTheMatchingSlot()
        {
            const uint signature = 0x12345678u;
            // A reader must be built with this same signature to see the passwords, as the next
            // test shows.
            Password written = new Password(signature);
            // Slot n grants level n+1, so slot 0 gives Level1 and slot 3 gives Level4; a password
            // held in no slot gives Invalid.
            written.ChangePassword(0, "one");
            written.ChangePassword(3, "four");
            MemoryStream stream = new MemoryStream();
            written.WriteValid(stream);

            // Writing to a MemoryStream leaves its position at the end of the block, so it is
            // rewound before the block is read.
            stream.Seek(0, SeekOrigin.Begin);
            Password read = new Password(signature, stream);

            Assert.True(read.IsPasswordProtectEnabled);
            Assert.Equal(UserAccess.Level1, read.CheckPassword("one"));
            Assert.Equal(UserAccess.Level4, read.CheckPassword("four"));
            Assert.Equal(UserAccess.Invalid, read.CheckPassword("two"));
        }

        [Fact]
        public void PasswordBlockWithAnotherSignatureHoldsNoPasswords()
        {
            Password written = new Password(1u);
            written.ChangePassword(0, "one");
            MemoryStream stream = new MemoryStream();
            written.WriteValid(stream);

            stream.Seek(0, SeekOrigin.Begin);
            // Signature 2 differs from the 1 the block was written with, so the read keeps no
            // passwords and protection stays off.
            Password read = new Password(2u, stream);

            Assert.False(read.IsPasswordProtectEnabled);
            Assert.Equal(UserAccess.Invalid, read.CheckPassword("one"));
        }

        /// <summary>
        /// The kernel text gives the version numbers: the class C OSX text, and a class D text
        /// with nothing after its version.
        /// </summary>
        [Fact]
        public void KernelTextGivesTheVersionNumbers()
        {
            // The class C text ends in a NUL and the class D text has nothing after its version;
            // both still parse into major, minor and debug numbers.
            IDeviceCommLink c = Mibedor.Devices.Hardware.ClassC.Service.GetDeviceLink("Mibedor ARM OSX Version 1.0.8\0");
            IDeviceCommLink d = Mibedor.Devices.Hardware.ClassD.Service.GetDeviceLink("Mibedor ARM OSX Version 2.1.5");

            Assert.Equal(new[] { 1, 0, 8 }, new[] { c.Major, c.Minor, c.Debug });
            Assert.Equal(new[] { 2, 1, 5 }, new[] { d.Major, d.Minor, d.Debug });
        }
    }
}
