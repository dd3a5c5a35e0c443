using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Интерфейс, предоставляющий набор методов для управления размером элемента управления с<br/>
    /// равномерным увеличением/уменьшением обеих сторон (высоты и ширины).
    /// </summary>
    internal interface IEqualResizeControlService
    {
        /// <summary>
        /// Автоматически изменяет размер элементов управления, в зависимости от выбранного свойства.
        /// </summary>
        /// <param name="changedSide">Свойство размера элемента управления, размер которого произошел изменен на экране.</param>
        /// <param name="dependedSide">Свойство размера элемента управления, которое необходимо изменить по пропорциональному отношению к свойству <paramref name="changedSide"/>.</param>
        /// <param name="coordinateX">Свойство координаты элемента управления оси X.</param>
        /// <param name="coordinateY">Свойство координаты элемента управления оси Y.</param>
        void AutoSize(BasePropertyElement changedSide,
                      BasePropertyElement dependedSide,
                      BasePropertyElement coordinateX,
                      BasePropertyElement coordinateY);
    }
}
