using Jalmenex.InputOutputModule.Models;
using System;
using System.Globalization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InputOutputModule.Validators;

namespace Jalmenex.InputOutputModule.Presenters
{
    /// <summary>
    /// Представление для <see cref="Displays.DiscreteInputDisplay"/>
    /// </summary>
    internal sealed class DiscreteInputPresenter : MVP.BaseViewModel
    {
        private readonly DiscreteInputModel _model;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model">Модель</param>
        internal DiscreteInputPresenter(DiscreteInputModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Отображен ли фильтр
        /// </summary>
        public bool FilterVisibled => _model.IsFilter;

        /// <summary>
        /// Метод показа сообщения об ошибке
        /// </summary>
        private ICommand<string> _showErrorMessageCommand = ActionCommand<string>.Empty;

        internal DiscreteInputModel Model => _model;

        /// <summary>
        /// Примечания к датчику
        /// </summary>
        public string Comment
        {
            get => _model.Comment;
            set
            {
                _model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// Фильтр в строковом представлении
        /// </summary>
        public string FilterAsString
        {
            get => _model.Filter.ToString(CultureInfo.CurrentCulture);
            set
            {
                // On invalid input the model keeps its old value. The property change is still
                // raised, so the view reloads the last valid filter in place of what was typed.
                if (OnFilterValidate(value))
                    _model.Filter = Convert.ToInt32(value);
                OnPropertyChanged(GetPropertyName(() => FilterAsString));
            }
        }

        /// <summary>
        /// Валидация представления фильтра на стороне вьюмодели
        /// </summary>
        private bool OnFilterValidate(object o)
        {
            try
            {
                // Any exception is caught and shown, including range errors. The setter itself
                // never throws; it shows the message and returns false.
                IntValueValidator.Check(o, Constants.DiscreteInputMinFilterValue, Constants.DiscreteInputMaxFilterValue);
                return true;
            }
            catch (Exception e)
            {
                _showErrorMessageCommand.Execute(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Обновить представление
        /// </summary>
        internal void UpdateValues()
        {
            OnPropertyChanged(() => FilterAsString);
        }

        /// <summary>
        /// Определить метод показа сообщения об ошибке
        /// </summary>
        /// <param name="command">Метод показа сообщения об ошибке</param>
        internal void SetShowErrorMessageCommand(ICommand<string> command)
        {
            // Passing null here would make the next validation error throw a
            // NullReferenceException inside the catch block.
            _showErrorMessageCommand = command;
        }
    }
}
