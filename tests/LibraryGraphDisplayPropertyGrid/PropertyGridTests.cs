/*
 * Tests the property-grid layer of the graph display library. Each test builds a
 * VisualControlModel from PropertyElementFactory entries, which name a model type by its full type
 * name. It then drives that model through the grid view model, a ScreenHistoryManager, the
 * messenger or an editor view model, and asserts the result. Every test creates its own control,
 * mocks and history, so tests share no state. The rebinding test uses the process-wide default
 * messenger, so it registers its own recipient and unregisters it at the end.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.UndoRedo;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplayPropertyGrid
{
    public class PropertyGridTests
    {
        [Fact]
        public void PanelRowChecksTheValueAndRecordsTheEditForUndo()
        {
            // One string property with default "text" and a not-empty validator; the validator is
            // why a blank value is expected to be rejected below.
            var control = new VisualControlModel("Label", "Label", new[]
            {
                new PropertyElementFactory
                {
                    Name = "Text",
                    TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models.PropertyValue",
                    TypeProperty = VariableType.String,
                    DefaultValue = "text",
                    ValidatorTypes = new List<string> { "Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators.ValidatorNotEmptyString" }
                }
            });
            var host = new Mock<IHostProject>();
            var history = new ScreenHistoryManager();
            // The same history instance is passed here and undone later, so edits made through the
            // panel must be recorded in it.
            var panel = PropertyGridViewModelFactory.CreateViewModel(control, host.Object, history, Mock.Of<IHostVariableManager>());
            // The panel (and Mono's PropertyGrid) tells rows apart by name.
            var row = panel.GetPropertyDescriptorCollection().Find("Text", false);

            // The value is whitespace only, so the validator is expected to make SetValue throw
            // and leave the default unchanged.
            Assert.Throws<ArgumentException>(() => row.SetValue(panel, "  "));
            Assert.Equal("text", row.GetValue(panel));

            row.SetValue(panel, "abc");
            Assert.Equal("abc", control.GetProperty("Text").Value);
            // Times.Once covers both edits, so the rejected edit must not have notified the host.
            host.Verify(project => project.NotifyOnVisualizationChanges(It.IsAny<bool>()), Times.Once);

            // A single Undo brings back "text", which shows that the accepted edit went into the
            // history.
            history.Undo();
            Assert.Equal("text", control.GetProperty("Text").Value);
        }

        [Fact]
        public void ReboundVariableIsReportedAsOneLinkRemovedAndOneAdded()
        {
            var control = new VisualControlModel("Graph", "Graph", new[]
            {
                new PropertyElementFactory
                {
                    Name = "Trends",
                    TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models.PropertyTrends",
                    TypeProperty = VariableType.Integer,
                    ValidatorTypes = new List<string>()
                }
            });
            var trends = control.GetProperty<PropertyTrends>("Trends");
            // Each call creates a mock with a fresh Guid, so first and second have different ids;
            // the removal message is matched by id.
            IVariable Variable() => Mock.Of<IVariable>(variable => variable.Id == Guid.NewGuid());
            IVariable first = Variable(), second = Variable();
            // This binding happens before the recipients register, so binding to first adds
            // nothing to links.
            trends.Value = new TrendCollection(new Trend(first, 0, TrendThickness.Thickness1, null));
            var panel = PropertyGridViewModelFactory.CreateViewModel(control, Mock.Of<IHostProject>(), new ScreenHistoryManager(), Mock.Of<IHostVariableManager>());
            var links = new List<string>();
            var recipient = new object();
            // The default messenger delivers to every registered recipient, so the handlers filter
            // by the id of this trends property. The added message is matched against the variable
            // object, the removed message only by ids.
            WeakReferenceMessenger.Default.Register<object, ReferenceToVariableAddedMessage>(recipient, (_, message) =>
            {
                if (message.PropertyId == trends.Id) links.Add("+" + (message.Variable == second));
            });
            WeakReferenceMessenger.Default.Register<object, ReferenceToVariableRemovedMessage>(recipient, (_, message) =>
            {
                if (message.PropertyUniqueId == trends.Id) links.Add("-" + (message.VariableUniqueId == first.Id));
            });

            trends.Value = new TrendCollection(new Trend(second, 0, TrendThickness.Thickness1, null));

            // Removal must come before addition, each exactly once: "-True" means the removed id
            // is first's, and "+True" means the added variable is second.
            Assert.Equal(new[] { "-True", "+True" }, links);
            // Removes both handlers from the shared default messenger so they stop running after
            // this test.
            WeakReferenceMessenger.Default.UnregisterAll(recipient);
        }

        [Fact]
        public void UndoOfAVariableRebindingRestoresTheOldVariableUnderItsHostName()
        {
            var control = new VisualControlModel("Lamp", "Lamp", new[]
            {
                new PropertyElementFactory
                {
                    Name = "Variable",
                    TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models.PropertyVariable",
                    TypeProperty = VariableType.Integer,
                    ValidatorTypes = new List<string>()
                }
            });
            var first = new ExternalVariable(Guid.NewGuid(), "Speed", false, VariableType.Integer);
            var variables = new Mock<IHostVariableManager>();
            // For first's id the host manager returns a different object named "Renamed", which
            // models a variable renamed in the host after it was bound.
            variables.Setup(manager => manager.GetVariable(first.Id)).Returns(new ExternalVariable(first.Id, "Renamed", false, VariableType.Integer));
            var variable = control.GetProperty("Variable");
            variable.Value = first;
            var history = new ScreenHistoryManager();
            // The returned view model is not kept; the test relies on its creation alone to have
            // the later rebinding recorded in history.
            PropertyGridViewModelFactory.CreateViewModel(control, Mock.Of<IHostProject>(), history, variables.Object);

            variable.Value = new ExternalVariable(Guid.NewGuid(), "Level", false, VariableType.Integer);
            history.Undo();

            // Undo must restore the very same object, with its Name refreshed from the host
            // manager's copy ("Renamed") rather than left as "Speed".
            Assert.Same(first, variable.Value);
            Assert.Equal("Renamed", first.Name);
        }

        [Fact]
        public void ParameterListIsValidAgainWhenAFloatWithClearedDecimalsIsBoundToABoolean()
        {
            // Starts with an empty parameter list, mocked selector and dialog service, and real
            // validators.
            var editor = new ParameterCollectionEditorViewModel(Array.Empty<ParameterViewModel>(), Mock.Of<IVariableSelector>(), Mock.Of<IDialogMessageService>(),
                new CharactersCountValidator(), new DynamicStringRangeValueValidator(), true);
            editor.AddNewParameterCommand.Execute(null);
            var parameter = editor.Parameters.Single();
            parameter.Variable = new ExternalVariable(Guid.NewGuid(), "Level", false, VariableType.Float);
            // A Float variable with empty decimal places makes the list invalid.
            parameter.DecimalPlaces = string.Empty;
            Assert.False(editor.IsValid);

            // Rebinding to a Boolean must make the list valid again even though DecimalPlaces is
            // still empty.
            parameter.Variable = new ExternalVariable(Guid.NewGuid(), "Run", false, VariableType.Boolean);

            Assert.True(editor.IsValid);
        }

        /// <summary>
        /// A library property of the ControlsProperties model type named, with no validators.
        /// </summary>
        static PropertyElementFactory Property(string name, string type, VariableType variableType, string defaultValue) => new()
        {
            Name = name,
            TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models." + type,
            TypeProperty = variableType,
            DefaultValue = defaultValue,
            ValidatorTypes = new List<string>()
        };

        [Fact]
        public void NewGraphAxesStartWithTheMinimumBelowTheMaximum()
        {
            var control = new VisualControlModel("Graph", "Graph", new[] { Property("Axes", "PropertyAxes", VariableType.Integer, null) });

            var axes = control.GetProperty<PropertyAxes>("Axes").AxesGroup;

            // Expected defaults are X from 0 to 20 and Y from -12 to 12, each minimum below its
            // maximum.
            Assert.Equal((0d, 20d), (axes.AxisX.MinValue, axes.AxisX.MaxValue));
            Assert.Equal((-12d, 12d), (axes.AxisY.MinValue, axes.AxisY.MaxValue));
        }

        // A control's read-only property, and the text the grid shows for a screen id.

        [Fact]
        public void ReadOnlyPropertyOfAControlIsFoundUnderItsName()
        {
            var control = new VisualControlModel("Lamp", "Lamp", new[]
            {
                Property("Variable", "PropertyVariable", VariableType.Integer, null),
                Property("ReadOnly", "PropertyValue", VariableType.Boolean, "True")
            });
            var resolver = new VariableReferencePathResolver(Mock.Of<IScreenNameService>());

            // The control is registered under a fresh screen id; the lookup below uses the id of
            // the ReadOnly property, not the Variable one.
            resolver.AddControl(control, Guid.NewGuid());

            Assert.Same(control, resolver.GetControlByPropertyId(control.GetProperty("ReadOnly").Id));
        }

        [Fact]
        public void ScreenIdIsShownAsItsText()
        {
            var screen = Guid.NewGuid();

            // The converter's text must equal Guid.ToString(), the hyphenated "D" format.
            Assert.Equal(screen.ToString(), new ScreenGuidToStringConverter().ConvertToString(screen));
        }
    }
}
