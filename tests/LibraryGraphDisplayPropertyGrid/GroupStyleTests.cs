using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplayPropertyGrid
{
    public class GroupStyleTests
    {
        private sealed class LabelStyleProvider : IStyleProvider
        {
            /// <summary>
            /// By default a label's text colour is black.
            /// </summary>
            public IReadOnlyCollection<ControlStyle> CreateControlStyles() => new[] { new ControlStyle("LabelModel", new StyleColorProperty("TextColor", 0xFF000000)) };
        }

        [Fact]
        public void GroupStyleRecolorsTheControlsOfItsScreensAndReportsTheBatch()
        {
            // TextColor is an integer property that starts at 0, so the colour from the style
            // shows up as a change.
            var label = new VisualControlModel("LabelModel", "Label", new[]
            {
                new PropertyElementFactory
                {
                    Name = "TextColor",
                    TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models.PropertyValue",
                    TypeProperty = VariableType.Integer,
                    DefaultValue = "0",
                    ValidatorTypes = new List<string>()
                }
            });
            var screenModel = new Mock<IUserGraphicScreen>();
            // The screen exposes only this label, so the batch below carries a single value.
            screenModel.Setup(screen => screen.ControlElements).Returns(new IControl[] { label });
            // The nodes, the service and the handler below all share this messenger. The batch
            // message is observed only because of that.
            var messenger = new StrongReferenceMessenger();
            var screen = new UserScreenNode("Main", screenModel.Object, messenger, Mock.Of<IGraphicEditor>(), Mock.Of<IVisualizationRoot>(),
                Mock.Of<IVariableSelector>(), Mock.Of<ITransitionsRepository>(), Mock.Of<IHostVariableManager>());
            var group = new UserGroupNode("Group", messenger);
            // The group reaches the label only through its child screen.
            group.AddChild(screen);

            var provider = new LabelStyleProvider();
            var repository = new StyleRepository(provider);
            var style = VisualizationStyle.AsDefault(provider, "Blue");
            style.UpdateControlStyle(new ControlStyle("LabelModel", new StyleColorProperty("TextColor", 0xFF0000FF)));
            repository.AddStyle(style);
            var host = new Mock<IHost>();
            ScreenBatchPropertyChangedMessage batch = null;
            messenger.Register<ScreenBatchPropertyChangedMessage>(this, (_, message) => batch = message);

            // With no style property rules, values are copied from the style as they are.
            new GroupStyleApplicationService(host.Object, repository, messenger, new List<IStylePropertyRule>()).ApplyToGroup(group, style.ModificationLabel);

            Assert.Equal(0xFF0000FFL, label.GetProperty("TextColor").Value);
            // Applying the style tells the host about the change with true.
            host.Verify(h => h.NotifyOnVisualizationChanges(true));
            Assert.Equal(screen.Id, batch.ScreenId);
            // One new value is reported for each changed property.
            Assert.Equal(new object[] { 0xFF0000FFL }, batch.NewValues);
        }
    }
}
