/*
 * Carries a ButtonType value, set once in the constructor, to handlers of a button type change.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;

public class ButtonTypeChangedEventArgs : EventArgs
{
    public ButtonType ButtonType { get; }

    public ButtonTypeChangedEventArgs(ButtonType buttonType)
    {
        ButtonType = buttonType;
    }
}
