using System.Collections.Generic;
using System.ComponentModel;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Кнопка устройства.
    /// </summary>
    public interface IDeviceButton : IControl
    {

        /// <summary>
        /// Id кнопки.
        /// </summary>
        int IdOnDevice { get; }

        /// <summary>
        /// Устанавливает, что кнопка не равна Cliff, Enco или Othr.
        /// </summary>
        bool IsNotSet { get; }

        /// <summary>
        /// Изображение.
        /// </summary>
        string ImagePath { get; }

        /// <summary>
        /// Свойства.
        /// </summary>
        new IEnumerable<IElementProperty> Properties { get; set; }

        /// <summary>
        /// Обновляться при изменении значения их свойств.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
