using System.ComponentModel;
using System.FastExtensions;
using System.IO;
using System.Text;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.Tests.DeviceContainersVer2
{
    public class DescriptionTests
    {
        /// <summary>
        /// Descriptor keys mix case (M0x0d, M0x0D) and values mix hex and decimal; the Cyrillic
        /// string needs code page 1251 to round-trip.
        /// </summary>
        const string Container = @"[GENERAL]
NAME = ETH
[/GENERAL]
[AUTOPARAM]
START_MODBUS_REGISTER = 0x100
[/AUTOPARAM]
[PROPERTIES]
[PROPERTY U16]
READ = YES
WRITE = YES
TYPE = UNSIGNED
SIZE = 2
[/PROPERTY]
[/PROPERTIES]
[DESCRIPTORS]
[DESCRIPTOR D_NET]
M0x0d = 1
M0x81 = ""Network""
M0x82 = ""Сеть""
[/DESCRIPTOR]
[DESCRIPTOR D_PORT]
M0x0D = 0x02
M0x03 = 0x04
M0x06 = 502
[/DESCRIPTOR]
[DESCRIPTOR D_HIDDEN]
M0x0d = 3
M0x00 = 0x04
M0x03 = 5
[/DESCRIPTOR]
[/DESCRIPTORS]
[NODE_KAT]
PROPERTY = U16
VALUE = NULL
DESCRIPTOR = D_NET
[NODE]
PROPERTY = U16
VALUE = P0
DESCRIPTOR = D_PORT
[/NODE]
[NODE]
PROPERTY = U16
VALUE = P1
DESCRIPTOR = D_HIDDEN
[/NODE]
[/NODE_KAT]
";

        static readonly IDescriptionItemSerializer Serializer = new DescriptionItemSerializer { CodePage = 1251 };

        static List<DescriptionItem> Load() =>
            Serializer.Deserialize(new MemoryStream(Encoding.GetEncoding(1251).GetBytes(Container))).ToList();

        static List<ParametersCatalog> CreateCatalogs(List<DescriptionItem> items) =>
            new ParametersCatalogFactory(items.GetNodes("PROPERTIES").GetItemWithChildren(), items.GetNodes("DESCRIPTORS").GetItemWithChildren(),
                    new FindDescriptorSectionService(), AutoParamSettings.FromAutoParamDescriptionItem(items.GetNodes("AUTOPARAM").Single()).StartModbusRegister, null)
                .CreateCatalogWithParameters(items.GetNodes("NODE_KAT"), new StringConverter(), null).ToList();

        [Fact]
        public void TaggedDescriptionParsesIntoItemsAndWritesBackIn1251()
        {
            var items = Load();

            Assert.Equal(new[] { "GENERAL", "AUTOPARAM", "PROPERTIES", "DESCRIPTORS", "NODE_KAT" }, items.Select(item => item.Tag));
            Assert.Equal("ETH", items.GetContainerName());
            var net = items.GetItemWithChildren().GetNodes("DESCRIPTOR").First();
            Assert.Equal("D_NET", net.OpeningAttributes);
            Assert.Equal("\"Сеть\"", net.GetPropertyValue("M0x82"));
            // The NODE_KAT item's own VALUE = NULL is left out; only its child nodes, P0 and P1,
            // are listed.
            Assert.Equal(new[] { "P0", "P1" }, items.GetItemWithChildren().WhereNodeContainsValue().Select(item => item.GetPropertyValue("VALUE")));

            var bytes = Serializer.Serialize(items).ToArray();
            Assert.Contains("M0x82 = \"Сеть\"", Encoding.GetEncoding(1251).GetString(bytes));
            // Items compare by value, so serializing and reading back gives an equal list.
            Assert.Equal(items, Serializer.Deserialize(new MemoryStream(bytes)));
            Assert.Equal(items, items.Clone(Serializer));
        }

        [Fact]
        public void NumbersAreDecimalOrHexAndABadAutoParamIsReported()
        {
            Assert.Equal(16, "0x10".ParseWithHexRecognitionAsInt());
            // Surrounding spaces and a sign are accepted.
            Assert.Equal(-5, " -5 ".ParseWithHexRecognitionAsInt());
            // A non-hex digit after 0x is a FormatException, not a partial parse.
            Assert.Throws<FormatException>(() => "0x1G".ParseWithHexRecognitionAsInt());

            var autoParam = new DescriptionItem("AUTOPARAM", "START_MODBUS_REGISTER = ten");
            // A start register that is not a number is reported as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => AutoParamSettings.FromAutoParamDescriptionItem(autoParam));
        }

        [Fact]
        public void LinkerGivesContainerLinksAndDescriptorModifiers()
        {
            var links = new DescriptionItem("LINKS", "PARAM = ETH:0\r\nBUS:P3 = ETH:1\r\nM0x06(5) = ETH:P0");

            // "PARAM = ETH:0" gives ("PARAM", "0"), and "BUS:P3 = ETH:1" gives ("BUS", "1"); from
            // BUS's side the same line gives ("ETH", "P3").
            Assert.Equal(new[] { ("PARAM", "0"), ("BUS", "1") }, links.GetContainerLinksAsDestination("ETH"));
            Assert.Equal(new[] { ("ETH", "P3") }, links.GetContainerLinksAsSource("BUS"));
            var (modifier, point) = Assert.Single(links.GetAllLinksWithModifiers());
            // Only the M0x06(5) line carries a modifier; its point has no node index, which is
            // reported as -1.
            Assert.Equal(("M0x06", "5", "ETH", -1, "P0"), (modifier.Name, modifier.Value, point.ContainerName, point.NodeIndex, point.Value));
        }
    }
}
