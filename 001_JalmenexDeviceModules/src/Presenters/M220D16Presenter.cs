using Jalmenex.DeviceModules.Models;
using Jalmenex.DeviceModules.Views;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.DeviceModules.Presenters {
    /// <summary>
    /// Презентер протокола ввода/вывода модуля М220-16Р.
    /// </summary>
    public sealed class M220D16Presenter : DeviceModulePresenter {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="model">Экземпляр <see cref="IModelInfo"/>, связанной с презентером.</param>
        /// <param name="host">Экземпляр <see cref="IDeviceModuleHost"/>, связанной с презентером.</param>
        public M220D16Presenter(DeviceModuleModel model, IDeviceModuleHost host)
            : base(model, host) {
            // This view has only the name field. There are no filter times, so no view events are
            // overridden here.
            _view = new M220D16View();
            // задаем наименование устройства ввода/вывода
            _view.TopControl.Text = _model.Description;
            // добавляем набор команд стандартной тулбаровской полосы представления устройства
            _view.ToolBarCommands.AddRange(GetBaseToolBarCommands());
            // Run after the header text and toolbar commands are set.
            UpdateView();
        }
    }
}
