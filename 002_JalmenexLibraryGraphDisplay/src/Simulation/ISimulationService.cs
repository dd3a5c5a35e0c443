/*
 * Reports running state and raises events for execution state changes, executed steps, screen
 * changes and variable changes. It also handles button actions for a control, pushes variable
 * values to the host, holds the current screen as a settable Guid, and reads variable values by
 * id.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public interface ISimulationService
    {
        bool IsRunning { get; }

        event EventHandler<EventArgs> ExecutionStateChanged;

        event EventHandler<EventArgs> StepExecuted;

        event EventHandler<ScreenChangedEventArgs> ScreenChanged;

        event EventHandler<VaribleEventArgs> VariablesChanged;

        void HandleButtonAction(int buttonId, Button button, ExecutableAction.ActionEvent eventType, ISelectableControl control);

        void UpdateHostWithVariableValue(Guid variable, object value);

        Guid CurrentScreen { get; set; }

        object GetVariableValueById(Guid variableId);
    }
}
