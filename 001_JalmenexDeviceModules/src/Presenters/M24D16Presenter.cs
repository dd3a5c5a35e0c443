using Jalmenex.DeviceModules.Models;
using Jalmenex.DeviceModules.Views;
using Jalmenex.ExternalInterfaces.Interfaces;
using System.Collections.Generic;
using System.Globalization;

namespace Jalmenex.DeviceModules.Presenters
{
    /// <summary>
    /// Презентер протокола ввода/вывода модуля 24D16.
    /// </summary>
    public sealed class M24D16Presenter: DeviceModulePresenter
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="model">Экземпляр <see cref="IModelInfo"/>, связанной с презентером.</param>
        /// <param name="host">Экземпляр <see cref="IDeviceModuleHost"/>, связанной с презентером.</param>
        public M24D16Presenter(DeviceModuleModel model, IDeviceModuleHost host): base(model, host) {
            // The overrides below cast _view to M24D16View, so the view must be of that type.
            _view = new M24D16View();
            // задаем наименование устройства ввода/вывода
            _view.TopControl.Text = _model.Description;
            // добавляем набор команд стандартной тулбаровской полосы представления устройства
            _view.ToolBarCommands.AddRange(GetBaseToolBarCommands());
            // This runs last, once the header text and toolbar commands exist.
            UpdateView();
        }

        #region Методы

        /// <summary>
        /// Обрабатывает события интерфейса пользователя.
        /// </summary>
        protected override void AttachToViewEvents() {
            base.AttachToViewEvents();
            ((M24D16View) _view).FilterTimeChanged += OnFilterTimeChanged;
        }

        /// <summary>
        /// Отключается от событий интерфейса пользователя.
        /// </summary>
        protected override void DetachFromViewEvents() {
            base.DetachFromViewEvents();
            ((M24D16View) _view).FilterTimeChanged -= OnFilterTimeChanged;
        }


        /// <summary>
        /// Handles an edit to one input's filter time. Tag must be a boxed int indexing both the
        /// view and model arrays. Rejected text is replaced by the model's value, and the model is
        /// left unchanged.
        /// </summary>
        private void OnFilterTimeChanged(object sender, Jalmenex.ExternalInterfaces.ObjectEventArgs eventArgs) {
            var view = (M24D16View) _view;
            var model = (M24D16Model)_model;

            var moduleValidators = _model.ValidatorChainProxy.GetModuleValidators();

            string[] textFilterTimes = view.FilterTimes;
            int index = (int)eventArgs.Tag;

            // проверяем корректность введенного значения
            if (!moduleValidators.IsValid(
                textFilterTimes[index],
                _model,
                new DeviceModuleRequest(DeviceModuleValidatingParameter.TimeFilter),
                ShowErrorMessage)) {
                // отключаемся от события, чтобы избежать каскадного вызова
                view.FilterTimeChanged -= OnFilterTimeChanged;
                // возвращаем предыдущее корректное значение
                textFilterTimes[index] = model.FilterTimes[index].ToString(CultureInfo.CurrentCulture);
                view.UpdateValues();
                // возобновляем подключение к событию
                view.FilterTimeChanged += OnFilterTimeChanged;
                return;
            }
            // Parsed with the current culture, matching the ToString used when the view is filled.
            model.FilterTimes[index] = int.Parse(textFilterTimes[index]);
            
        }
        #endregion

        /// <summary>
        /// Обновляет конкретное представление.
        /// </summary>
        protected override void UpdateConcreteView() {
            base.UpdateConcreteView();

            var view = (M24D16View)_view;
            var model = (M24D16Model)_model;

            int[] filterTimes = model.FilterTimes;

            string[] textFilterTimes = view.FilterTimes;

            // The loop is bounded by the view's array, so the view must not hold more entries than
            // the model's 8.
            for (int i = 0; i < textFilterTimes.Length; i++)
                textFilterTimes[i] = filterTimes[i].ToString(CultureInfo.CurrentCulture);

            view.UpdateValues();
        }
    }
}
