namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства булевого стиля представления.
    /// </summary>
    internal sealed class BooleanStylePropertyViewModel : StylePropertyViewModel
    {
        private bool _value;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BooleanStylePropertyViewModel"/>.
        /// </summary>
        /// <param name="name">Имя свойства.</param>
        /// <param name="displayName">Отображаемое имя свойства.</param>
        /// <param name="value">Значение свойства.</param>
        /// <param name="isApplied">Признак того, является ли примененным элемент управления представления векторного графического объекта.</param>
        public BooleanStylePropertyViewModel(
            string name,
            string displayName,
            bool value,
            bool isApplied)
            : base(name, displayName, isApplied)
        {
            _value = value;

            // Fixed choices for a selector, true first.
            Values = new object[] { true, false };
        }

        /// <summary>
        /// Возвращает значения перечислений для свойства.
        /// </summary>
        public object[] Values { get; }

        /// <summary>
        /// Возвращает или задает значение свойства.
        /// </summary>
        public bool Value
        {
            get => _value;
            set
            {
                // Notifications are raised on every assignment. The property is marked as modified
                // only on an actual change, so assigning the same value leaves IsModified as it
                // was.
                bool isModified = _value != value;

                _value = value;
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(DisplayValue));

                if (isModified)
                    MarkAsModified();
            }
        }

        /// <summary>
        /// Возвращает отображаемое значение свойства.
        /// </summary>
        public override string DisplayValue => Value.ToString();
    }
}
