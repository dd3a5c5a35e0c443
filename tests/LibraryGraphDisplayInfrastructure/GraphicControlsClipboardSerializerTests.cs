using System.Drawing;
using CommandProcessor;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Moq;
using DisplayTypes = Jalmenex.LibraryGraphDisplay.DisplayTypes;

namespace Jalmenex.Tests.LibraryGraphDisplayInfrastructure
{
    /// <summary>
    /// Copy and paste of controls: the serializer as the composition root builds it, on the display's embedded control library.
    /// </summary>
    public class GraphicControlsClipboardSerializerTests
    {
        /// <summary>
        /// A 240 x 320 display whose control library is the embedded resource named by
        /// visualObjects. Only that name varies between tests.
        /// </summary>
        static GraphicDisplayDescriptor Display(string visualObjects)
            => new GraphicDisplayDescriptor(240, 320, 1251, visualObjects, "Editor.xml", 0x3000, 0x3001, 0x59200, "", "");

        const string Library = "Jalmenex.LibraryGraphDisplay.GraphicVisualObjects.xml";

        /// <summary>
        /// Builds the serializer as the composition root does. The templates are always read from
        /// the graphic library, whatever descriptor is passed, so tests create their controls from
        /// the same factories the serializer translates against.
        /// </summary>
        static GraphicControlsClipboardSerializer Create(IDisplayDescriptor descriptor, out List<VisualElementFactory> templates)
        {
            var host = new VisualizationHost(new EventAggregator(), Mock.Of<ICommandProcessor>(), new WeakReferenceMessenger(), "");
            templates = new VisualDataProxy(string.Empty, Display(Library)).GetVisualElements().ToList();
            return new GraphicControlsClipboardSerializer(descriptor, host, new Version(3, 4),
                new ControlStoreModelTranslator(templates, DisplayTypes.Graphic, new PropertyValueStoreModelTranslator(host, new VariableSelector(host), new TransitionsRepository()),
                    new List<IUpdateOutdatedPropertyService> { new UpdateOutdatedColorService(), new UpdateVariableTypeService(), new UpdateOutdatedFontSizeService() },
                    new UpdateOutdatedControlNamesService()),
                new ResourceStoreModelTranslator());
        }

        [Fact]
        public void TwoControlsAndTheirImageArePastedBack()
        {
            var serializer = Create(Display(Library), out var templates);
            using var bitmap = new Bitmap(3, 2);
            var image = ImageAsset.FromBitmap("logo.bmp", bitmap);
            // The graphic library holds exactly one template, a LoadingImageModel, so both
            // controls share a type. They differ only in the properties set below.
            var pictured = templates.Single().CreateElement(DisplayTypes.Graphic);
            pictured.TryGetProperty("Image").Value = new ImageData { ImagePath = image.ImagePath, ImageHash = image.Hash, ImageWidth = 3, ImageHeight = 2 };
            pictured.TryGetProperty("CoordinateX").Value = 17;
            var plain = templates.Single().CreateElement(DisplayTypes.Graphic);
            plain.TryGetProperty("Width").Value = 40;
            var screen = Guid.NewGuid();

            // The image bytes travel as a separate resource. The control keeps only a reference to
            // them by hash and path.
            var data = serializer.Serialize(new[] { pictured, plain },
                new VisualizationResourceData[] { new ImageResourceData(image.ImagePath, 3, 2, image.DataBytes, image.Hash) },
                new GraphicControlsSourceMetadata(screen, 240, 320));
            // Deserialize builds new control instances and keeps the order in which the controls
            // were copied. So First is the pictured control and Last is the plain one.
            var pasted = serializer.Deserialize(data, Mock.Of<IVisualizationRoot>());

            Assert.Equal(new[] { "LoadingImageModel", "LoadingImageModel" }, pasted.Controls.Select(control => control.Type));
            var first = pasted.Controls.First();
            Assert.NotSame(pictured, first);
            Assert.Equal(17, first.TryGetProperty("CoordinateX").Value);
            var pastedImage = Assert.IsType<ImageData>(first.TryGetProperty("Image").Value);
            // The hash, file name and 3 x 2 size all come back unchanged after the round trip.
            Assert.Equal((image.Hash, "logo.bmp", 3, 2), (pastedImage.ImageHash, pastedImage.ImagePath, pastedImage.ImageWidth, pastedImage.ImageHeight));
            Assert.Equal(40, pasted.Controls.Last().TryGetProperty("Width").Value);
            var resource = Assert.IsType<ImageResourceData>(Assert.Single(pasted.Resources));
            Assert.Equal(image.Hash, resource.Hash);
            Assert.Equal(image.DataBytes, resource.DataBytes);
            Assert.Equal(screen, pasted.SourceMetadata.SourceScreenId);
        }

        [Fact]
        public void ControlsPastedAgainFromAnotherScreenOfTheSameSizeMoveOnEachTime()
        {
            // Called only to obtain the templates; the serializer itself is not needed here.
            Create(Display(Library), out var templates);
            var control = (VisualControlModel)templates.Single().CreateElement(DisplayTypes.Graphic);
            control.TryGetProperty("CoordinateX").Value = 17;
            control.TryGetProperty("Width").Value = 40;
            // The paste service as the screen editor's facade builds it, on a 240 x 320 screen.
            var service = new PasteControlOnScreenService(Mock.Of<ISpecification<VisualControlModel>>(), Mock.Of<IDialogMessageService>(),
                new WeakReferenceMessenger(), new PastedControlsFactory(), new VisualControlLayoutService(),
                new CalculateControlMinimumSizeService(new CalculateHeightForControlWithTextService(), new CalculatePaddingForControlService(Mock.Of<IReadOnlyThemeManager>())),
                new PastedControlResourcesService(new ImageRepository()), 240, 320);

            // The second paste since the copy on another screen of the same size.
            service.Paste(new PasteControlsRequest(new ControlModel[] { control }, Array.Empty<VisualizationResourceData>(), Guid.NewGuid(), 2,
                new GraphicControlsSourceMetadata(Guid.NewGuid(), 240, 320)), Mock.Of<IControlHost>());

            // The copied control is moved in place, from x = 17 to x = 27: 10 to the right for the
            // second paste with a source screen of the same size.
            Assert.Equal(27, control.CoordinateX);
        }

        [Fact]
        public void TrendWithoutItsVariableKeepsItsVisibilityVariable()
        {
            // Only the visibility variable can be resolved by the selector. The trends themselves
            // are bound to EmptyVariable.
            var shown = new ExternalVariable(Guid.NewGuid(), "Shown", false, VariableType.Boolean);
            var selector = new Mock<IVariableSelector>();
            selector.Setup(s => s.GetVariableById(shown.Id)).Returns(shown);
            var translator = new PropertyValueStoreModelTranslator(Mock.Of<IHostVariableManager>(), selector.Object, new TransitionsRepository());

            var copied = translator.ToStoreModel(new TrendCollection(
                new Trend(EmptyVariable.Instance, 0xFF0000, TrendThickness.Thickness2, shown),
                new Trend(EmptyVariable.Instance, 0x00FF00, TrendThickness.Thickness1, null)));
            var pasted = ((TrendCollection)translator.ToModel(copied, Mock.Of<IVisualizationRoot>())).Trends.ToList();

            // The visibility variable comes back as the same instance, looked up by its id.
            Assert.Same(shown, pasted[0].VisibilityVariable);
            // A missing visibility variable comes back as an empty variable rather than null.
            Assert.True(pasted[1].VisibilityVariable.IsEmpty);
        }

        [Fact]
        public void ControlsOfAnotherDisplayTypeAreRejected()
        {
            // No controls are copied, so the only thing in the data that can cause the rejection
            // is the slot display type.
            var data = Create(Display("Jalmenex.LibraryGraphDisplay.SlotVisualObjects.xml"), out _).Serialize(
                Array.Empty<ControlModel>(), Array.Empty<VisualizationResourceData>(), new GraphicControlsSourceMetadata(Guid.NewGuid(), 240, 320));

            Assert.Throws<ArgumentException>(() => Create(Display(Library), out _).Deserialize(data, Mock.Of<IVisualizationRoot>()));
        }
    }
}
