/*
 * Carries a control's previous and new VariableType as a domain event, which
 * VariableTypeChangedHandler uses to apply the new type or fall back to the old one.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    internal class VariableTypeChangedEvent : Jalmenex.General.DomainEvent
    {
        public global::Jalmenex.GraphicInterfaces.VariableType NewValue { get; }
        public global::Jalmenex.GraphicInterfaces.VariableType OldValue { get; }

        public VariableTypeChangedEvent(global::Jalmenex.GraphicInterfaces.VariableType newValue, global::Jalmenex.GraphicInterfaces.VariableType oldValue)
        {
            this.NewValue = newValue;
            this.OldValue = oldValue;
        }
    }
}
