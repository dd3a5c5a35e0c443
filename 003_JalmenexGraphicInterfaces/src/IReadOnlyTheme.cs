using System.Windows;
using System.Windows.Media;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Предоставляет доступ только для чтения к цветам здешнего профита
    /// </summary>
    public interface IReadOnlyTheme
    {
        /// <summary>
        /// Получает цвет экрана.
        /// </summary>
        Color ScreenBackgroundColor { get; }

        /// <summary>
        /// Получает цвет элемента управления.
        /// </summary>
        Color ControlBackgroundColor { get; }

        /// <summary>
        /// Получает цвет грани элемента управления.
        /// </summary>
        Color ControlBorderColor { get; }

        /// <summary>
        /// Получает цвет выделенной грани элемента управления.
        /// </summary>
        Color ControlSelectedBorderColor { get; }

        /// <summary>
        /// Получает цвет фона нередактируемого элемента управления.
        /// </summary>
        Color ControlBackgroundReadonlyColor { get; }

        /// <summary>
        /// Получает цвет грани нередактируемого элемента управления.
        /// </summary>
        Color ControlBorderReadonlyColor { get; }

        /// <summary>
        /// Получает цвет фона активного элемента.
        /// </summary>
        Color ControlActiveColor { get; }

        /// <summary>
        /// Получает цвет фона элементов управления (добавляется в основном после перехода на экран).
        /// </summary>
        Color ControlItemBackgroundColor { get; }

        /// <summary>
        /// Получает цвет фона только для чтения элементов управления (добавляется в основном после перехода на экран).
        /// </summary>
        Color ControlItemReadonlyBackgroundColor { get; }

        /// <summary>
        /// Получает цвет фона редактируемых элементов управления (добавляется в основном после перехода на экран).
        /// </summary>
        Color ControlItemEditBackgroundColor { get; }

        /// <summary>
        /// Получает цвет переднего плана.
        /// </summary>
        Color ForegroundColor { get; }

        /// <summary>
        /// Получает цвет переднего плана нередактируемого элемента управления.
        /// </summary>
        Color ControlForegroundReadonlyColor { get; }

        /// <summary>
        /// Получает цвет переднего плана элемента управления.
        /// </summary>
        Color ControlForegroundColor { get; }

        /// <summary>
        /// Получает цвет переднего плана редактриуемого элемента управления.
        /// </summary>
        Color ControlEditForegroundColor { get; }

        /// <summary>
        /// Получает цвет контрола задний план круга или заливка эллипса.
        /// </summary>
        Color ControlFillColor { get; }

        /// <summary>
        /// Горизонтальное положение текста в контроле.
        /// </summary>
        HorizontalAlignment HorizontalTextAlignment { get; }

        /// <summary>
        /// Шрифт по умолчанию.
        /// </summary>
        int DefaultFontSize { get; }

        /// <summary>
        /// Внутренний отступ.
        /// </summary>
        int Padding { get; }

        /// <summary>
        /// Ширина рамки элемента управления.
        /// </summary>
        int ControlBorderWidth { get; }

        /// <summary>
        /// Ширина рамки выделенного элемента управления.
        /// </summary>
        int ControlSelectedBorderWidth { get; }

        /// <summary>
        /// Название темы.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Id темы.
        /// </summary>
        int Id { get; }
    }
}
