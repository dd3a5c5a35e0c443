using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplayDeviceButtons
{
    public class DeviceButtonModelTests
    {
        [Fact]
        public void ShortClickOfADeviceButtonRunsItsActionGroupInTheSimulator()
        {
            var alarmOn = new ExternalVariable(Guid.NewGuid(), "AlarmOn", false, VariableType.Integer);
            // The number 2 is what ties this button to the press handled below. A button with no
            // action assigned reports IsNotSet.
            var button = new DeviceButtonModel(2, "F1", "");
            Assert.True(button.IsNotSet);
            button.GetProperty("ShortClick").Value = new ActionGroup(new IAction[] { new DeviceActionWithVariable(ActionType.ShortPressed, alarmOn) });
            Assert.False(button.IsNotSet);

            var screen = new Mock<IUserGraphicScreen>();
            screen.Setup(s => s.Id).Returns(Guid.NewGuid());
            screen.Setup(s => s.DeviceButtons).Returns(new IDeviceButton[] { button });
            var host = new Mock<IHostSimulation>();
            var service = new SimulationService(host.Object, new[] { screen.Object }, new TransitionsRepository(), new IVariable[] { alarmOn }) { IsRunning = true };

            // Button 2 matches the model built above. A short press runs only the action group
            // stored in "ShortClick".
            service.HandleButtonAction(2, Button.Up, ExecutableAction.ActionEvent.Short, null);

            // The ShortPressed action writes 1 to its variable through the host, and it does so
            // exactly once per press.
            host.Verify(h => h.UpdateVariable(alarmOn.Id, 1), Times.Once);
        }
    }
}
