/*
 * An undoable edit of one property element. It stores the old and new values: Execute applies the
 * new value and UnExecute restores the old one. The fields are protected so that a subclass can
 * replace a value before it is applied.
 */
using System;

using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    internal class PropertyChangedHistoryCommand : IHistoryCommand
    {
        protected readonly BasePropertyElement _property;
        protected object _oldValue;
        protected object _newValue;

        public PropertyChangedHistoryCommand(BasePropertyElement property, object oldValue, object newValue)
        {
            _property = property ?? throw new ArgumentNullException(nameof(property));
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public virtual void Execute()
        {
            _property.SetValue(_newValue, true, true);
        }

        public virtual void UnExecute()
        {
            _property.SetValue(_oldValue, true, true);
        }
    }
}
