using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using BorderThickness = Jalmenex.LibraryGraphDisplay.DomainLayer.Enums.BorderThickness;
using HorizontalAlignment = Jalmenex.LibraryGraphDisplay.Enums.HorizontalAlignment;
using VerticalAlignment = Jalmenex.LibraryGraphDisplay.Enums.VerticalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства перечисляемого стиля представления.
    /// </summary>
    internal sealed class EnumStylePropertyViewModel : StylePropertyViewModel
    {
        private object _value;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="EnumStylePropertyViewModel"/>.
        /// </summary>
        /// <param name="name">Имя свойства.</param>
        /// <param name="displayName">Отображаемое имя свойства.</param>
        /// <param name="enumType">Тип перечисления свойства.</param>
        /// <param name="value">Значение свойства.</param>
        /// <param name="isApplied">Признак того, является ли примененным элемент управления представления векторного графического объекта.</param>
        public EnumStylePropertyViewModel(
            string name,
            string displayName,
            Type enumType,
            object value,
            bool isApplied)
            : base(name, displayName, isApplied)
        {
            EnumType = enumType ?? throw new ArgumentNullException(nameof(enumType));
            // The selectable values are built once from the type at construction.
            Values = CreateValues(enumType);

            // The initial value is stored as given and not checked against EnumType.
            _value = value;
        }

        /// <summary>
        /// Возвращает тип перечисления свойства.
        /// </summary>
        public Type EnumType { get; }

        /// <summary>
        /// Возвращает значения перечислений для свойства.
        /// </summary>
        public object[] Values { get; }

        /// <summary>
        /// Возвращает или задает значение перечисления свойства.
        /// </summary>
        /// <remarks>
        /// Если передано null, то значение останется прежним только с отправкой
        /// события об изменении.
        /// </remarks>
        public object Value
        {
            get => _value;
            set
            {
                // Null keeps the current value but still raises notifications, so a null pushed by
                // a binding does not clear the choice.
                object newValue = value ?? _value;
                // Boxed enums are compared with object.Equals. Operator == on object compares
                // references and would mark every assignment as modified.
                bool isModified = !object.Equals(_value, newValue);

                _value = newValue;
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(DisplayValue));

                if (isModified)
                    MarkAsModified();
            }
        }

        /// <summary>
        /// Возвращает отображаемое значение свойства.
        /// </summary>
        public override string DisplayValue => Value?.ToString() ?? string.Empty;

        /// <summary>
        /// Возвращает значения перечислений.
        /// </summary>
        /// <param name="enumType">Тип перечисления.</param>
        /// <returns>Значения перечисления.</returns>
        private static object[] CreateValues(Type enumType)
        {
            // The speedometer offers only Circle and Sector, whatever other members the enum has.
            if (enumType == typeof(SpeedometerTemplate))
                return new object[] { SpeedometerTemplate.Circle, SpeedometerTemplate.Sector };

            // Enum.GetValues returns the members ordered by their underlying values.
            return Enum.GetValues(enumType).Cast<object>().ToArray();
        }
    }
}
