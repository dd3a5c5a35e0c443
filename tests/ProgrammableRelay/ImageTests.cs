using System;
using System.IO;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Series200;
using Jalmenex.ProgrammedRelay;

namespace Jalmenex.Tests.ProgrammableRelay
{
    public class ImageTests
    {
        internal static DeviceDescription Load(string xml = null)
        {
            using (var stream = xml == null
                       ? (Stream)File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceDescription.xml"))
                       : new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
                return DeviceDescription.LoadDescription(stream, DeviceDescriptionSerializer.CreateInstance());
        }

        /// <summary>
        /// The default family's generator, as the host creates it for a DefaultSystem device.
        /// </summary>
        internal static Generator Generate(DeviceDescription description)
        {
            var generator = new GeneratorDefault(new DefaultGeneratorParametersFactory(description), new GeneratorFacade(description),
                new DetermineVariableStorageByReferences(), new InstanceMapBuilder());
            generator.Initialize();
            return generator;
        }

        [Fact]
        public void PartlyNumberedInputsAreRejected()
        {
            var xml = "<DeviceDescription><InputDescriptions>" +
                      "<InOutDescription><PinType>Boolean</PinType><VariableIndex>0</VariableIndex></InOutDescription>" +
                      "<InOutDescription><PinType>Boolean</PinType></InOutDescription>" +
                      "</InputDescriptions><DefaultSystem /></DeviceDescription>";

            Assert.Throws<Jalmenex.ProgrammableRelay.Exceptions.DeviceDescriptionException>(() => Load(xml));
        }

        [Fact]
        public void ImageCarriesLengthAndChecksumAndFramesCoverIt()
        {
            var description = Load();
            var network = new Network { Name = "A", IsVisible = true };
            network.AddCondition(StorageType.Input, 0, false, ConnectionType.And);
            network.AddCondition(StorageType.Input, 1, false, ConnectionType.None);
            network.AddAction(StorageType.Output, 0, ActionType.Store, new[] { 0, 0 });
            var image = new MemoryStream();
            new Compiler(Generate(description)).Compile(new List<Network> { network }, image);
            var bytes = image.ToArray();

            Assert.Equal(bytes.Length, AssertLengthAndChecksum(bytes));
            AssertFrames(description, bytes);
        }

        /// <summary>
        /// The sync table copies the clock to its offset in the logic's input area, where the logic container places the
        /// clock pool: after the inputs, at the next aligned address. The clock ends with a structure of bytes, yet its
        /// packed time is an Int32, so it is aligned to 4.
        /// </summary>
        [Fact]
        public void TheClockFollowsTheInputsAtTheNextAlignedOffset()
        {
            // One analog input (4 bytes) and three discrete ones (3 bytes): the clock starts at 8.
            Assert.Equal(8, Jalmenex.ProgrammableRelay.StructuresRam.Inputs.GetOffsetToClock(1, 3, Load().Architecture));
        }

        /// <summary>
        /// The image starts with its own length and ends with a Fletcher-16 of all bytes before it.
        /// </summary>
        internal static int AssertLengthAndChecksum(byte[] bytes)
        {
            var length = BitConverter.ToInt32(bytes, 0);
            byte sum1 = 0, sum2 = 0;
            for (var i = 0; i < length - 2; i++)
            {
                sum1 += bytes[i];
                sum2 += sum1;
            }
            Assert.Equal(sum1, bytes[length - 2]);
            Assert.Equal(sum2, bytes[length - 1]);
            return length;
        }

        /// <summary>
        /// Records of an Int32 length, a 14-byte header (block count, type 1, address), whole 8-byte blocks
        /// of the image and a Fletcher-32 complement that brings the sums over versions, header and data to zero.
        /// </summary>
        internal static void AssertFrames(DeviceDescription description, byte[] bytes)
        {
            var padded = new byte[(bytes.Length + 7) / 8 * 8];
            Array.Copy(bytes, padded, bytes.Length);
            var frames = new MemoryStream();
            var count = new Frames().MakeFrames(description, padded, bytes.Length, new BinaryWriter(frames));

            var reader = new BinaryReader(new MemoryStream(frames.ToArray()));
            var address = description.StartingAddress;
            for (var frame = 0; frame < count; frame++)
            {
                var record = reader.ReadBytes(reader.ReadInt32());
                var blocks = record[0];
                Assert.Equal(14 + blocks * 8 + 4, record.Length);
                Assert.Equal(1, record[1]);
                Assert.Equal(address, BitConverter.ToInt32(record, 2));
                Assert.Equal(new ArraySegment<byte>(padded, address - description.StartingAddress, blocks * 8), new ArraySegment<byte>(record, 14, blocks * 8));

                uint lsb = description.LoaderVersion, msb = description.LoaderDeviceVersion;
                for (var i = 0; i < record.Length; i += 2)
                {
                    lsb = (lsb + (uint)(record[i] | record[i + 1] << 8)) & 0xFFFF;
                    msb = (msb + lsb) & 0xFFFF;
                }
                Assert.Equal(0u, lsb);
                Assert.Equal(0u, msb);
                address += blocks * 8;
            }
            Assert.Equal(description.StartingAddress + padded.Length, address);
            Assert.Equal(frames.Length, reader.BaseStream.Position);
        }
    }
}
