using Jalmenex.BinaryVisualizationFormat;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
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
            public byte[] Serialize(FormatObject graph) => Bytes = new VisualizationGraphSerializer().Serialize(Graph = graph);
        }

        static readonly string LibraryPath = AppDomain.CurrentDomain.BaseDirectory;
        static readonly VisualizationTypesRepository Types = new VisualizationTypesRepository(DisplayTypes.GraphicDisplayLowResources, new ReadObjectIdsService());

        // Two screens; the first shows a label bound to one variable.
        static Root CreateRoot()
        {
            var variable = new Variable { Name = "Pressure", Type = VariableType.Int16 };
            var label = new Control("LabelModel", new Property("CoordinateX", (ushort)10, VariableType.UInt16),
                new Property("Text", "not in the id table", VariableType.String), new VariableProperty("Variable", variable));
            return new Root(new[] { variable }, new Screen(label), new Screen());
        }

        // Joined as 002's FormatterFactory and ScreenDisplayFacade join them.
        static CalculateDisplayResourcesService CreateCalculator(Root root, IVisualizationGraphSerializer serializer)
        {
            var formatter = new VisualizationFormatter(root, Types, root, new ConvertersManager(root.Encoding).TypeConverters, new DeviceImageManager(), root);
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

        static IEnumerable<FormatObject> All(FormatObject o) => new[] { o }.Concat(o.ChildFormatObjects.SelectMany(All));

        [Fact]
        public void VisualizationImageHoldsTheTreeByTheFormatRules()
        {
            var root = CreateRoot();
            var serializer = new RecordingSerializer();
            CreateCalculator(root, serializer).CalculateMemoryUsage(root);

            var at = 0;
            var tree = Unpack(serializer.Bytes, ref at);
            Assert.Equal(serializer.Bytes.Length, at);
            Assert.Equal(serializer.Graph.ToString(), tree.ToString());

            Assert.Equal(Types.GetObjectTypeId("Visualization"), tree.TypeId);
            Assert.Equal(All(tree).Count(), All(tree).Select(o => o.InstanceId).Distinct().Count());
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
            Assert.Equal(BitConverter.GetBytes(variable.InstanceId), reference.Value);
            Assert.Empty(screens.ChildFormatObjects[1].ChildFormatObjects.Single().ChildFormatObjects);
        }

        [Fact]
        public void MemoryEstimateIsTheImageSizeAndTheBiggestScreen()
        {
            var root = CreateRoot();
            var serializer = new RecordingSerializer();

            var usage = CreateCalculator(root, serializer).CalculateMemoryUsage(root);

            Assert.Equal(serializer.Bytes.Length, usage.RomUsage);
            var screens = serializer.Graph.ChildFormatObjects.Last().ChildFormatObjects;
            Assert.Equal(screens.Max(s => new FormatPacker().PackObj(s).Length), usage.RamUsage);
            Assert.True(usage.RamUsage > new FormatPacker().PackObj(screens[1]).Length);
        }

        [Fact]
        public void UnknownControlTypeIsRejected()
        {
            var root = new Root(new Variable[0], new Screen(new Control("NoSuchModel")));

            var error = Assert.Throws<ArgumentException>(() => CreateCalculator(root, new VisualizationGraphSerializer()).CalculateMemoryUsage(root));
            Assert.Contains("NoSuchModel", error.Message);
        }
    }
}
