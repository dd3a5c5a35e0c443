using Jalmenex.ExternalInterfaces;
using System;
using System.ComponentModel;
using Jalmenex.Visualization.Properties;
using MVP;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// Описывает модель элемента полей StringList
    /// </summary>
    internal sealed class StringListItemViewModel : BaseViewModelWithValidation
    {
        private readonly int _maxLength;

        /// <summary>
        /// Класс для проверки на наличие иллегальных символов
        /// </summary>
        private readonly DisplayBaseRendering _displayRendering;
        private UInt16 _number;
        private string _value = null;

        /// <summary>
        /// Номер элемента в списке
        /// </summary>
        [ReadOnly(true), MyDisplayName("String91")]
        public UInt16 Number
        {
            get { return this._number; }
            set { this._number = value; }
        }
        /// <summary>
        /// Значение в элемента в списке
        /// </summary>
        [MyDisplayName("String53")]
        public string Value
        {
            get { return this._value; }

            set
            {
                // An equal value returns early, so no validation runs and no change notification
                // is raised.
                if (string.Equals(this._value, value, StringComparison.CurrentCulture))
                    return;
                // Null is stored as an empty string, so Size is 0 rather than failing on a null
                // length.
                var val = value ?? string.Empty;
                // Validation runs before the value is stored, so it sees the new text, not the old
                // one.
                this.ValidateWithResult(val, nameof(Value));
                this._value = val;
                // Assigning Size stores nothing; it only validates the new length against the
                // maximum and raises its change notification.
                this.Size = val.Length;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Длина строки в элементе списка
        /// </summary>
        [ReadOnly(true), MyDisplayName("String70")]
        public int Size
        {
            // Length is always read from the stored value, so Size cannot drift from Value.
            get { return this._value?.Length ?? 0; }
            set
            {
                this.ValidateWithResult(value, nameof(Size));
                this.OnPropertyChanged(nameof(Size));
            }
        }

        
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public StringListItemViewModel(int maxLength, DisplayBaseRendering displayRendering)
        {
            this._maxLength = maxLength;
            this._displayRendering = displayRendering;
            AddValidator(nameof(this.Size), ValidateSize);
            AddValidator(nameof(this.Value), ValidateValue);
        }
        /// <summary>
        /// Конструктор класа для ресурсов
        /// </summary>
        public StringListItemViewModel(int maxLength) : this(maxLength, EmptyDisplayRendering.Instance) { }
        /// <summary>
        /// Проверяет значение элемента
        /// </summary>
        /// <param name="o">значение элемента</param>
        /// <returns>Результат проверки</returns>
        private ValidationResult ValidateValue(object o)
        {
            // The cast assumes the validator is only registered for Value, which the setter always
            // passes as a non-null string.
            if (!this._displayRendering.CanDrawText((string)o))
            {
                return new ValidationResult(false, Resources.IllegalSymbols);
            }
            return ValidationResult.SuccessResult;
        }
        /// <summary>
        /// Проверяет длину элемента
        /// </summary>
        /// <param name="o">длина элемента</param>
        /// <returns>Результат проверки</returns>
        private ValidationResult ValidateSize(object o)
        {
            // The maximum is inclusive: with a maximum of 16, a length of 16 passes and 17 fails.
            return (int)o <= this._maxLength ? ValidationResult.SuccessResult : new ValidationResult(false, Resources.String71);
        }
    }
}
