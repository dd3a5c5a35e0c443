using System.IO;
using Jalmenex.BinaryVisualizationFormat;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.Tests.BinaryVisualizationFormat
{
    public class BinaryVisualizationFormatTests
    {
        // Keeps the tree and the bytes that pass through the program's serializer.
        class RecordingSerializer : IVisualizationGraphSerializer
        {
            public FormatObject Graph;
            public byte[] Bytes;
            /// <summary>
            /// The graph is stored before it is serialized, so Graph is set even if serialization
            /// throws; Bytes is set only after it succeeds.
            /// </summary>
            public byte[] Serialize(FormatObject graph) => Bytes = new VisualizationGraphSerializer().Serialize(Graph = graph);
        }

        /// <summary>
        /// The native visualization library is loaded from the test's output folder, so it must be
        /// copied next to the test assembly.
        /// </summary>
        static readonly string LibraryPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Object and attribute ids in the assertions are looked up in this repository, so they
        /// follow its id table rather than fixed numbers.
        /// </summary>
        static readonly VisualizationTypesRepository Types = new VisualizationTypesRepository(nameof(DisplayTypes.GraphicDisplayLowResources), new ReadObjectIdsService());

        // Two screens; the first shows a label bound to one variable.
        static Root CreateRoot()
        {
            var variable = new Variable { Name = "Pressure", Type = VariableType.Int16 };
            // The build test expects only two attributes on this label, although it has three
            // properties.
            var label = new Control("LabelModel", new Property("CoordinateX", (ushort)10, VariableType.UInt16),
                new Property("Text", "not in the id table", VariableType.String), new VariableProperty("Variable", variable));
            return new Root(new[] { variable }, new Screen(label), new Screen());
        }

        // Joined as 002's FormatterFactory and ScreenDisplayFacade join them.
        static VisualizationFormatter CreateFormatter(Root root) =>
            new VisualizationFormatter(root, Types, root, new ConvertersManager(root.Encoding).TypeConverters, new DeviceImageManager(), root);

        static CalculateDisplayResourcesService CreateCalculator(Root root, IVisualizationGraphSerializer serializer)
        {
            var formatter = CreateFormatter(root);
            var library = new VisualizationLibraryHandleWrapper(Native.LoadVisualizationLib(LibraryPath));
            return new CalculateDisplayResourcesService(formatter, serializer, new CalculateVisualizationSizeService(library));
        }

        // Reads bytes back by the packer's layout.
        static FormatObject Unpack(byte[] bytes, ref int at)
        {
            var typeId = bytes[at];
            var instanceId = BitConverter.ToUInt16(bytes, at + 1);
            int attributesCount = BitConverter.ToUInt16(bytes, at + 3), childrenCount = BitConverter.ToUInt16(bytes, at + 5);
            at += 7;
            var attributes = new List<FormatAttribute>();
            for (var i = 0; i < attributesCount; i++)
            {
                var length = BitConverter.ToInt32(bytes, at + 2);
                attributes.Add(new FormatAttribute(bytes[at], bytes[at + 1], bytes.Skip(at + 6).Take(length).ToArray()));
                at += 6 + length;
            }
            var children = new List<FormatObject>();
            for (var i = 0; i < childrenCount; i++)
                children.Add(Unpack(bytes, ref at));
            return new FormatObject(children, attributes, typeId, instanceId);
        }

        /// <summary>
        /// Lists the objects in pre-order, with the root first.
        /// </summary>
        static IEnumerable<FormatObject> All(FormatObject o) => new[] { o }.Concat(o.ChildFormatObjects.SelectMany(All));

        // The device container as the package holds it, before the build adds the visualization's variables.
        const string Container = "[GENERAL]\r\nNAME = VISU\r\n[/GENERAL]\r\n[PROPERTIES]\r\n[/PROPERTIES]\r\n[DESCRIPTORS]\r\n[/DESCRIPTORS]\r\n[NODE_KAT]\r\nVALUE = NULL\r\n[/NODE_KAT]\r\n";

        class CompilationResources : ICompilationResourcesManager
        {
            public readonly List<(byte[] Resource, ushort Address, string Name)> Resources = new List<(byte[], ushort, string)>();
            public readonly List<(Guid Variable, string Container, int Node, bool IsInput)> Links = new List<(Guid, string, int, bool)>();
            public void AddCompiledResource(IEnumerable<byte> resource, ushort address, string name) => Resources.Add((resource.ToArray(), address, name));
            public void AddVariableLinkToNodeInExpFile(Guid variable, string containerName, int nodeIndex, bool isInput) => Links.Add((variable, containerName, nodeIndex, isInput));
        }

        [Fact]
        public void BuildWritesTheImageTreeAndTheContainerNodes()
        {
            var root = CreateRoot();
            var package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(package);
            File.WriteAllText(Path.Combine(package, root.VisualizationContainerPath), Container);
            var resources = new CompilationResources();

            // Joined as 002's SlotDisplayFacade joins it.
            new BuildVisualizationService(new DeviceVisualizationFileSettings(0x4000), CreateFormatter(root), new VisualizationGraphSerializer(), package,
                new SaveVisualizationDataService(), new VisualizationContainerFileService(root, package), new DescriptionItemSerializer()).Build(resources, root);

            var image = File.ReadAllBytes(Path.Combine(package, "VisuConfig.bin"));
            var registered = resources.Resources.Single();
            Assert.Equal(image, registered.Resource);
            Assert.Equal(((ushort)0x4000, "VisuConfig.bin"), (registered.Address, registered.Name));
            var at = 0;
            var tree = Unpack(image, ref at);
            // This proves the image holds exactly one tree and no trailing bytes.
            Assert.Equal(image.Length, at);
            Assert.Equal(File.ReadAllText(Path.Combine(package, "ConfigBin.txt")), tree.ToString());

            Assert.Equal(Types.GetObjectTypeId("Visualization"), tree.TypeId);
            // Instance ids must be unique across the whole tree.
            Assert.Equal(All(tree).Count(), All(tree).Select(o => o.InstanceId).Distinct().Count());
            // The root gets the highest instance id.
            Assert.Equal(All(tree).Max(o => o.InstanceId), tree.InstanceId);
            var variables = tree.ChildFormatObjects.First();
            var screens = tree.ChildFormatObjects.Last();
            Assert.Equal(Types.GetObjectTypeId("VarCollection"), variables.TypeId);
            Assert.Equal(Types.GetObjectTypeId("ScreensManager"), screens.TypeId);
            Assert.Equal(2, screens.ChildFormatObjects.Count);

            var variable = variables.ChildFormatObjects.Single();
            Assert.Equal(new byte[] { 3 }, variable.Attributes.Single(a => a.Id == Types.GetAttributeTypeId("Variable", "Type")).Value);
            Assert.Equal(new byte[] { 0, 0 }, variable.Attributes.Single(a => a.Id == Types.GetAttributeTypeId("Variable", "Offset")).Value);

            var form = screens.ChildFormatObjects[0].ChildFormatObjects.Single();
            var label = form.ChildFormatObjects.Single();
            Assert.Equal(Types.GetObjectTypeId("Form"), form.TypeId);
            Assert.Equal(Types.GetObjectTypeId("LabelModel"), label.TypeId);
            Assert.Equal(2, label.Attributes.Count);
            var reference = label.Attributes.Single(a => a.Id == Types.GetAttributeTypeId("LabelModel", "Variable"));
            Assert.Equal(4 << 3 | 2, reference.ValueType); // a UInt16 value (4) that refers to a variable (2)
            // The reference holds the referenced variable's instance id in BitConverter byte
            // order.
            Assert.Equal(BitConverter.GetBytes(variable.InstanceId), reference.Value);
            Assert.Empty(screens.ChildFormatObjects[1].ChildFormatObjects.Single().ChildFormatObjects);

            // The link names the container by its NAME entry, then node 0, as an input.
            Assert.Equal((root.Variables[0].Id, "VISU", 0, true), resources.Links.Single());
            // The template keeps the container exactly as written, so the build writes its changes
            // only to VisualizationContainerPath.
            Assert.Equal(Container, File.ReadAllText(Path.Combine(package, root.VisualizationContainerTemplatePath)));
            var container = new DescriptionItemSerializer().Deserialize(File.OpenRead(Path.Combine(package, root.VisualizationContainerPath))).ToList();
            var node = container.GetNodes("NODE_KAT").Single().Children.Single();
            // The node entries combine the container name with the variable's index: VISU and
            // index 0 give VISU_P0, P0 and DES_P0.
            Assert.Equal(("VISU_P0", "P0", "DES_P0"), (node.GetPropertyValue("PROPERTY"), node.GetPropertyValue("VALUE"), node.GetPropertyValue("DESCRIPTOR")));
            Assert.Equal("UNSIGNED", container.GetItemWithChildren().GetNodes("PROPERTY").Single().GetPropertyValue("TYPE"));
        }

        [Fact]
        public void AContainerWithoutPropertiesAndDescriptorsGetsThoseTheNodesReferTo()
        {
            var root = CreateRoot();
            var package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(package);
            // This container has no PROPERTIES or DESCRIPTORS sections, so the build must add
            // both.
            File.WriteAllText(Path.Combine(package, root.VisualizationContainerPath), "[GENERAL]\r\nNAME = VISU\r\n[/GENERAL]\r\n[NODE_KAT]\r\nVALUE = NULL\r\n[/NODE_KAT]\r\n");

            new BuildVisualizationService(new DeviceVisualizationFileSettings(0x4000), CreateFormatter(root), new VisualizationGraphSerializer(), package,
                new SaveVisualizationDataService(), new VisualizationContainerFileService(root, package), new DescriptionItemSerializer()).Build(new CompilationResources(), root);

            var container = new DescriptionItemSerializer().Deserialize(File.OpenRead(Path.Combine(package, root.VisualizationContainerPath))).ToList();
            Assert.Equal("VISU_P0", container.GetNodes("PROPERTIES").Single().Children.Single().OpeningAttributes);
            Assert.Equal("DES_P0", container.GetNodes("DESCRIPTORS").Single().Children.Single().OpeningAttributes);
        }

        [Fact]
        public void MemoryEstimateIsTheImageSize()
        {
            var root = CreateRoot();
            var serializer = new RecordingSerializer();

            var usage = CreateCalculator(root, serializer).CalculateMemoryUsage(root);

            // The ROM estimate is exactly the serialized image length.
            Assert.Equal(serializer.Bytes.Length, usage.RomUsage);
        }

        [Fact]
        public void AStringGroupWithNoStringsIsWrittenWithAnEmptyText()
        {
            // As a project whose string list was saved empty loads it.
            var strings = new Jalmenex.LibraryGraphDisplay.Models.StringGroup { StringGroupItems = new Jalmenex.LibraryGraphDisplay.Models.StringGroupItem[0] };
            var root = new Root(new Variable[0], new Screen(new Control("DynamicTextModel", new Property("Strings", strings, VariableType.String))));
            var serializer = new RecordingSerializer();

            CreateCalculator(root, serializer).CalculateMemoryUsage(root);

            // Type id 253 is a fixed number here rather than a lookup in Types, so it must be kept
            // in step with the id table.
            var group = All(serializer.Graph).Single(o => o.TypeId == 253);
            Assert.Empty(group.ChildFormatObjects);
            // The expected value is the string converter's output for an empty string, so the test
            // holds for whatever encoding root uses.
            Assert.Equal(new ConvertersManager(root.Encoding).TypeConverters[typeof(string)](string.Empty, null), group.Attributes.Single(a => a.Id == 2).Value);
        }

        [Fact]
        public void ATrendsColourIsWrittenAsTheUInt32ItHolds()
        {
            var variable = new Variable { Name = "Level", Type = VariableType.Int16 };
            var trends = new Jalmenex.LibraryGraphDisplay.DomainLayer.TrendCollection(new Jalmenex.LibraryGraphDisplay.DomainLayer.Trend(variable, 0x00FF8000,
                Jalmenex.LibraryGraphDisplay.DomainLayer.Enums.TrendThickness.Thickness1, variable));
            var root = new Root(new[] { variable }, new Screen(new Control("RealTimeGraphModel",
                new VariableProperty("Variable", variable), new Property("Trends", trends, VariableType.UInt32))));
            var serializer = new RecordingSerializer();

            CreateCalculator(root, serializer).CalculateMemoryUsage(root);

            // Type id 247 and attribute id 3 are fixed numbers here rather than lookups in Types,
            // so they must be kept in step with the id table.
            var colour = All(serializer.Graph).Single(o => o.TypeId == 247).Attributes.Single(a => a.Id == 3);
            Assert.Equal(5 << 3 | 1, colour.ValueType); // a constant (1) UInt32 (5)
            // With little-endian byte order, 0x00FF8000 is written as 00 80 FF 00.
            Assert.Equal(BitConverter.GetBytes(0x00FF8000u), colour.Value);
        }

        [Fact]
        public void UnknownControlTypeIsRejected()
        {
            var root = new Root(new Variable[0], new Screen(new Control("NoSuchModel")));

            // The unknown model name is only rejected when the formatter runs during
            // CalculateMemoryUsage. The message must name it.
            var error = Assert.Throws<ArgumentException>(() => CreateCalculator(root, new VisualizationGraphSerializer()).CalculateMemoryUsage(root));
            Assert.Contains("NoSuchModel", error.Message);
        }
    }
}
