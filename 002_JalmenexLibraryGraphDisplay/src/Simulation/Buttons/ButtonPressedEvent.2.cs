/*
 * Event data pairing a simulated device button's id with the kind of press that happened to it.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Buttons
{
    public class ButtonPressedEvent : EventArgs
    {
        public ButtonPressedEvent(ExecutableAction.ActionEvent actionEvent, int buttonId)
        {
            ActionEvent = actionEvent;
            Id = buttonId;
        }

        public ExecutableAction.ActionEvent ActionEvent { get; }
        public int Id { get; }
    }
}
