using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Event generated on variable value change.
    /// </summary>
    public sealed class VariableValueChangedEvent : DomainEvent
    {
        /// <summary>
        /// Variable being changed.
        /// </summary>
        public BaseVariable Variable { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Initializes new instance of <see cref="VariableValueChangedEvent"/>.
        /// </summary>
        /// <param name="variable"><see cref="Variable"/>.</param>
        /// <param name="value"><see cref="Value"/>.</param>
        public VariableValueChangedEvent(BaseVariable variable, object value)
        {
            // Value is kept as given, so it may be of a different type than the variable expects.
            Variable = variable;
            Value = value;
        }
    }
}
