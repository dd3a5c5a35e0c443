using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.UndoRedo;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplayPropertyGrid
{
    public class PropertyGridTests
    {
        [Fact]
        public void PanelRowChecksTheValueAndRecordsTheEditForUndo()
        {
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
            var panel = PropertyGridViewModelFactory.CreateViewModel(control, host.Object, history, Mock.Of<IHostVariableManager>());
            // The panel (and Mono's PropertyGrid) tells rows apart by name.
            var row = panel.GetPropertyDescriptorCollection().Find("Text", false);

            Assert.Throws<ArgumentException>(() => row.SetValue(panel, "  "));
            Assert.Equal("text", row.GetValue(panel));

            row.SetValue(panel, "abc");
            Assert.Equal("abc", control.GetProperty("Text").Value);
            host.Verify(project => project.NotifyOnVisualizationChanges(It.IsAny<bool>()), Times.Once);

            history.Undo();
            Assert.Equal("text", control.GetProperty("Text").Value);
        }
    }
}
