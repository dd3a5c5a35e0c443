using System.Reflection;

namespace Jalmenex.ExternalInterfaces.History
{
    /// <summary>
    /// A property's name and the value it had.
    /// </summary>
    public sealed class StateProperty
    {
        public StateProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }
    }

    /// <summary>
    /// A property change in the history: undo and redo swap the property's value with the stored one.
    /// </summary>
    public sealed class PropertyChangedAction : IHistoryCommand
    {
        private readonly object _target;
        private readonly StateProperty _state;

        public PropertyChangedAction(object target, StateProperty state)
        {
            _target = target;
            _state = state;
        }

        public bool Execute() => Swap();

        public bool UnExecute() => Swap();

        private bool Swap()
        {
            PropertyInfo property = _target.GetType().GetProperty(_state.Name);
            if (property == null) return false;
            object current = property.GetValue(_target, null);
            property.SetValue(_target, _state.Value, null);
            _state.Value = current;
            return true;
        }
    }
}
