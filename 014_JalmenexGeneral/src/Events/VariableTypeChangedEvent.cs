/*
 * Immutable event data holding the sender, the name of the changed property and its earlier value,
 * all set only in the constructor.
 */
namespace Jalmenex.General.Events
{
    public class VariableTypeChangedEvent
    {
        public VariableTypeChangedEvent(object oldValue, string propertyName, object sender)
        {
            OldValue = oldValue;
            PropertyName = propertyName;
            Sender = sender;
        }
        public object Sender { get; private set; }
        public object OldValue { get; private set; }
        public string PropertyName { get; private set; }
    }
}
