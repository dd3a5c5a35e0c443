/*
 * Event arguments pairing a button identifier with the kind of press it reports. Both values are
 * fixed at construction and read-only afterwards.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Enums;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Buttons
{
    public class ButtonPressedEvent : EventArgs
    {
        #region public properties

        public ExecutableAction.ActionEvent ActionEvent { get; }
        public int Id { get; }

        #endregion public properties

        #region constructors

        public ButtonPressedEvent(ExecutableAction.ActionEvent actionEvent, int buttonId)
        {
            ActionEvent = actionEvent;
            Id = buttonId;
        }

        #endregion constructors
    }
}
