using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Пользовательский графический экран.
    /// </summary>
    public interface IUserGraphicScreen : IGraphicScreen
    {

        /// <summary>
        /// Кнопки устройства.
        /// </summary>
        IEnumerable<IDeviceButton> DeviceButtons { get; }

        /// <summary>
        /// Интерактиные элементы экрана (контролы, кнопки).
        /// </summary>
        IEnumerable<IControl> InteractiveElements { get; }

        /// <summary>
        /// Переходы, которые выходят из экрана.
        /// </summary>
        IEnumerable<ITransition> Transitions { get; }
    }
}
