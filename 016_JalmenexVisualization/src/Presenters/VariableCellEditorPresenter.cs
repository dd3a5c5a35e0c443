/*
 * Presenter for a label-and-button cell that holds a variable descriptor. The label text comes
 * from the variable name. Setting Value or picking a new variable through the host raises change
 * notifications for both Value and Text.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Presenters;
using System.Linq;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// Представление объекта редактирования переменной.
    /// </summary>
    internal sealed class VariableCellEditorPresenter : MVP.BaseViewModel, ILabelButtonEditingPresenter
    {
        #region Private Fields

        private readonly IHostContract _host;
        private object _value;

        #endregion //Private Fields

        #region Public Constructors

        /// <summary>
        /// Создает экземпляр класса VariableCellEditorPresenter.
        /// </summary>
        public VariableCellEditorPresenter(IHostContract host)
        {
            _host = host;
        }

        #endregion //Public Constructors
        #region ILabelButtonEditingPresenter Implementations

        /// <summary>
        /// Значение.
        /// </summary>
        public object Value
        {
            get => _value;
            set
            {
                // Equal values are ignored, so no notifications fire for a repeated assignment.
                if (Equals(_value, value))
                    return;
                _value = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Текст метки.
        /// </summary>
        public string Text => ((IVariableDescriptor)_value)?.NameVariable;

        /// <summary>
        /// Выбирает новое значение для представления.
        /// </summary>
        public void SelectNewValue()
        {
            // An empty type list is passed to the host, together with the current value as the
            // starting selection.
            var variable = _host.SelectVariableDescriptor(Enumerable.Empty<VariableType>(), (IVariableDescriptor)_value); ;
            // A null result leaves the current value and raises no notifications.
            if (variable == null)
                return;
            // Unlike the Value setter, there is no equality check, so both notifications fire even
            // if the same variable is chosen again.
            _value = variable;
            OnPropertyChanged("Value");
            OnPropertyChanged("Text");
        }

        #endregion //ILabelButtonEditingPresenter Implementations
    }
}
