using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System.Linq.Expressions;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// Презентер элемента управления, предназначенного для установки значения свойства экрана сетевого узла.
    /// </summary>
    internal sealed class PropertyValueEditorPresenter :  MVP.BaseViewModel, IPropertyValueEditorController
    {
        #region Поля

        /// <summary>
        /// Ссылается ли свойство на переменную.
        /// </summary>
        private bool _isBindingToVariable;

        /// <summary>
        /// Установленное значение свойства экрана сетевого узла.
        /// </summary>
        private object _propertyValue;

        /// <summary>
        /// Тип значения свойства экрана сетевого узла.
        /// </summary>
        private readonly VariableType _valueType;

        /// <summary>
        /// Значение свойства по умолчанию.
        /// </summary>
        private readonly object _defaultValue;

        /// <summary>
        /// Хост.
        /// </summary>
        private readonly IHostContract _host;

        /// <summary>
        /// Текст, установленный в свойстве экрана сетевого узла в случае, когда свойство не задействовано.
        /// </summary>
        private string _constantValueText;

        /// <summary>
        /// Текст переменной.
        /// </summary>
        private string _variableValueText;

        #endregion Поля

        #region Свойства

        /// <summary>
        /// Переменная привязана как значение свойства экрана сетевого узла.
        /// </summary>
        public bool IsBindingToVariable
        {
            get { return _isBindingToVariable; }
            set
            {
                _isBindingToVariable = value;
                // An empty name tells every property's change (the other flag and the inputs enabled by it follow), the
                // only change that Mono's bindings take through a BindingSource.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Константа установлена как значение свойства экрана сетевого узла.
        /// </summary>
        public bool IsBindingToConstant
        {
            // The two flags are always opposites, stored in one field.
            get { return !_isBindingToVariable; }
            set
            {
                _isBindingToVariable = !value;
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Текст значения свойства экрана сетевого узла без привязки к переменной.
        /// </summary>
        public string ConstantValueText
        {
            get { return _constantValueText; }
            set { _constantValueText = value; }
        }

        /// <summary>
        /// Текст значения свойства экрана сетевого узла с прявязкой к переменной.
        /// </summary>
        public string VariableValueText { get { return _variableValueText; } }

        /// <summary>
        /// Значение свойства экрана сетевого узла.
        /// </summary>
        internal object PropertyValue { get { return _propertyValue; } }

        #endregion Свойства

        /// <summary>
        /// Конструктор презентера элемента управления, предназначенного для установки значения свойства экрана сетевого
        /// узла.
        /// </summary>
        /// <param name="propertyValue">Установленное значения свойства экрана сетевого узла.</param>
        /// <param name="valueType">Тип свойства.</param>
        /// <param name="defaultValue">Значение свойства по умолчанию.</param>
        /// <param name="host">Хост.</param>
        public PropertyValueEditorPresenter(object propertyValue, VariableType valueType, object defaultValue, IHostContract host)
        {
            _propertyValue = propertyValue;
            _valueType = valueType;
            _defaultValue = defaultValue;
            _host = host;

            // The value counts as a variable binding when it is a descriptor itself, or a property
            // element whose Value is a descriptor.
            _isBindingToVariable = propertyValue is IVariableDescriptor || propertyValue is BasePropertyElement && ((BasePropertyElement)propertyValue).Value is IVariableDescriptor;

            if (_isBindingToVariable)
                _variableValueText = propertyValue == null ? string.Empty : propertyValue.ToString();
            else
                _constantValueText = propertyValue == null ? string.Empty : propertyValue.ToString();
        }

        /// <summary>
        /// Выбор переменной.
        /// </summary>
        public void OnSelectVariableDescriptor() {
            var types = Enumerable.Repeat(_valueType, 1);
            var variableDescriptor = ((ISelectVariableDescriptor)_host).SelectVariableDescriptor(types, null);
            if (variableDescriptor == null)
                return;

            // An empty descriptor chosen by the user restores the default value rather than
            // binding the property to nothing.
            object value = variableDescriptor.IsEmpty ? _defaultValue : variableDescriptor;
            _variableValueText = value == null ? string.Empty : value.ToString();
            _propertyValue = value;

            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Завершает редактирование значения свойства экрана сетевого узла.
        /// </summary>
        public void EndEdit()
        {
            if (!_isBindingToVariable)
                _propertyValue = string.IsNullOrEmpty(_constantValueText) ? null : _constantValueText;
        }
    }
}
