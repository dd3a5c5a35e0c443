using Jalmenex.BinaryVisualizationFormat;
using Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Compilation;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Facades;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.Tests.BinaryVisualizationFormat;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplayEditor
{
    public class DisplayFacadeTests
    {
        [Fact]
        public void MemoryEstimateOfASmallRootIsItsImageSize()
        {
            var variable = new Variable { Name = "Pressure", Type = VariableType.Int16 };
            var root = new Root(new[] { variable }, new Screen(new Control("LabelModel", new VariableProperty("Variable", variable))), new Screen());
            // Loads the native visualization library from the test output directory, so the
            // library has to be deployed there.
            var library = new VisualizationLibraryHandleWrapper(Native.LoadVisualizationLib(AppDomain.CurrentDomain.BaseDirectory));
            var formatterFactory = new FormatterFactory(root, root, root);
            var facade = new SlotDisplayFacade(new SlotsConfiguration { Slots = new List<Slot>() }, Mock.Of<IHostProject>(), root, root, Mock.Of<IVariablesReferencesManager>(),
                new SlotDisplayDescriptor(64, 128, 1251, "", "", 0x4000, ""), new List<VisualElementFactory>(), new TransitionsRepository(), null, library,
                formatterFactory, null, null);

            // The facade is expected to give the same result as the resource service below. That
            // service is built separately on the same formatter factory and library.
            var usage = facade.CalculateDeviceMemoryUsage(root);

            var expected = new CalculateDisplayResourcesService(formatterFactory.CreateVisualizationFormatter(), new VisualizationGraphSerializer(),
                new CalculateVisualizationSizeService(library)).CalculateMemoryUsage(root);
            // Guards against both sides coming back zero, which would make the equality below pass
            // trivially.
            Assert.True(usage.RomSize > 0);
            // For this small root the facade reports RAM of the System type together with the
            // service's sizes.
            Assert.Equal((expected.RomUsage, expected.RamUsage, MemoryType.System), (usage.RomSize, usage.RamSize, usage.RamType));
        }
    }
}
