/*
 * Tests SimulationService with two screens, a transition from start to alarm on AlarmOn, and a
 * mocked IHostSimulation that receives variable writes. The tests cover an immediate switch on a
 * host value, a switch deferred over ExecuteStep calls, button actions kept while paused, a held
 * button repeating its write, an indicator's colour and reading an unset variable. xUnit creates a
 * new instance for each test, so each test gets fresh screens, mock and service.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.Tests.BinaryVisualizationFormat;
using Moq;

namespace Jalmenex.Tests.LibraryGraphDisplaySimulation
{
    public class SimulationServiceTests
    {
        private readonly Screen _start = new Screen();
        private readonly Screen _alarm = new Screen();
        private readonly ExternalVariable _alarmOn = new(Guid.NewGuid(), "AlarmOn", false, VariableType.Integer);
        private readonly Mock<IHostSimulation> _host = new();
        private readonly SimulationService _service;

        public SimulationServiceTests()
        {
            // The start screen switches to the alarm screen when AlarmOn is 1.
            var transitions = new TransitionsRepository();
            transitions.Add(new TransitionByVariable(_alarmOn, _start, _alarm));
            // The service receives the host, both screens, the transitions and the referenced
            // variables, which are AlarmOn only.
            _service = new SimulationService(_host.Object, new IUserGraphicScreen[] { _start, _alarm }, transitions, new IVariable[] { _alarmOn });
        }

        [Fact]
        public void HostValueOfOneSwitchesToTheTargetScreenAndResetsTheVariable()
        {
            var shown = new List<Guid>();
            _service.ScreenChanged += (sender, e) => shown.Add(e.Id);

            // A value of 1 while start is shown triggers the transition at once.
            _service.UpdateReferencedVariable(_alarmOn.Id, 1);

            Assert.Equal(new[] { _alarm.Id }, shown);
            Assert.Equal(_alarm.Id, _service.CurrentScreen);
            // After switching, the service writes 0.0 back to the host, a double, to reset
            // AlarmOn.
            _host.Verify(h => h.UpdateVariable(_alarmOn.Id, 0.0));
        }

        [Fact]
        public void ValueAlreadySetSwitchesOnTheSecondStepAfterTheScreenIsShown()
        {
            // The value arrives while alarm is current, where the transition from start does not
            // apply; start is then shown by setting CurrentScreen directly.
            _service.CurrentScreen = _alarm.Id;
            _service.UpdateReferencedVariable(_alarmOn.Id, 1);
            _service.CurrentScreen = _start.Id;

            // The first step keeps start and only the second step switches, so the switch is
            // expected one step after the screen appears.
            _service.ExecuteStep();
            Assert.Equal(_start.Id, _service.CurrentScreen);

            _service.ExecuteStep();
            Assert.Equal(_alarm.Id, _service.CurrentScreen);
            _host.Verify(h => h.UpdateVariable(_alarmOn.Id, 0.0));
        }

        [Fact]
        public void WhilePausedOnlyAShortOrLongClickIsKeptAndItRunsOnResume()
        {
            var actions = new ActionGroup(new IAction[] { new DeviceActionWithVariable(ActionType.ShortPressed, _alarmOn) });
            var control = new Mock<ISelectableControl>();
            control.Setup(c => c.GetActionGroup(It.IsAny<string>())).Returns(actions);

            // The service is not running, so Pressed and Short on button 3 must cause no host
            // write.
            _service.HandleButtonAction(3, Button.Ok, ExecutableAction.ActionEvent.Pressed, control.Object);
            _service.HandleButtonAction(3, Button.Ok, ExecutableAction.ActionEvent.Short, control.Object);
            _host.Verify(h => h.UpdateVariable(It.IsAny<Guid>(), It.IsAny<object>()), Times.Never);

            // Starting the service runs the kept short click, which writes 1 to AlarmOn exactly
            // once; the Pressed event is not replayed.
            _service.IsRunning = true;

            _host.Verify(h => h.UpdateVariable(_alarmOn.Id, 1), Times.Once);
        }

        [Fact]
        public void AHeldButtonSetsItsVariableAgainOnEachStep()
        {
            var actions = new ActionGroup(new IAction[] { new DeviceActionWithVariable(ActionType.Pressing, _alarmOn) });
            var control = new Mock<ISelectableControl>();
            // The group is returned only for the "Pressed" event name.
            control.Setup(c => c.GetActionGroup("Pressed")).Returns(actions);
            _service.IsRunning = true;

            _service.HandleButtonAction(3, Button.Ok, ExecutableAction.ActionEvent.Pressed, control.Object);
            // The program clears the variable while the button is still held.
            _service.UpdateReferencedVariable(_alarmOn.Id, 0);
            _service.ExecuteStep();

            // One write comes from the press and one from the step after the program cleared the
            // value, so there are exactly two.
            _host.Verify(h => h.UpdateVariable(_alarmOn.Id, 1), Times.Exactly(2));
        }

        [Fact]
        public void AMultiColoredIndicatorShowsTheListedColourOfTheValue()
        {
            // A lamp set to MultiColored in the editor, bound to AlarmOn, with red for 2 in its list.
            var lamp = new VisualControlModel("IndicationModel", "Lamp", new[] { "Variable", "IndicatorType", "Color", "ColorFalse", "Colors", "OutOfListColor" }
                .Select(name => new PropertyElementFactory
                {
                    Name = name,
                    TypeName = "Jalmenex.LibraryGraphDisplay.ControlsProperties.Models." + (name == "Variable" ? "PropertyVariable" : "PropertyValue"),
                    TypeProperty = VariableType.Integer,
                    ValidatorTypes = new List<string>()
                }));
            lamp.GetProperty("Variable").Value = _alarmOn;
            lamp.GetProperty("IndicatorType").Value = IndicatorType.MultiColored;
            lamp.GetProperty("Color").Value = 0xFF00FF00L;
            lamp.GetProperty("ColorFalse").Value = 0xFF888888L;
            lamp.GetProperty("Colors").Value = new ColorGroup(new[] { new DynamicColor(0xFF0000FFL, 1), new DynamicColor(0xFFFF0000L, 2) });
            lamp.GetProperty("OutOfListColor").Value = 0xFF000000L;
            // DefaultValue.Mock makes unconfigured theme manager members return mocks instead of
            // null.
            var indicator = new IndicationSimulationViewModel(lamp, new Mock<IReadOnlyThemeManager> { DefaultValue = DefaultValue.Mock }.Object, _service);

            // Value 2 matches the second DynamicColor in the list.
            indicator.UpdateValue(_alarmOn.Id, 2);

            // The listed 0xFFFF0000 read as ARGB gives alpha FF, red FF, green 0 and blue 0.
            Assert.Equal(System.Windows.Media.Color.FromArgb(0xFF, 0xFF, 0, 0), indicator.ActiveColor);
        }

        [Fact]
        public void ReadingAVariableWithNoValueYetThrows()
        {
            // AlarmOn has received no value yet, so reading it is expected to throw.
            Assert.Throws<InvalidOperationException>(() => _service.GetVariableValueById(_alarmOn.Id));
        }
    }
}
