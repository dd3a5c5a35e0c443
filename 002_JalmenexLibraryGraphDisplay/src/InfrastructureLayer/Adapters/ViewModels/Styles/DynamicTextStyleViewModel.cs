using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;
using Jalmenex.LibraryGraphDisplay.Properties;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления текста объекта в предварительном просмотре.
    /// </summary>
    internal sealed class DynamicTextStyleViewModel : FontSizeControlStyleViewModel
    {
        /// <summary>
        /// Looked up under the Foreground key, not ForegroundColor.
        /// </summary>
        private const long DefaultForegroundColor = 4278190080;     // (0xFF000000)
        /// <summary>
        /// Used when the style has no BackgroundColor. When IsBackgroundVisible is false,
        /// GetBackgroundColor keeps the colour but sets its alpha to the minimum.
        /// </summary>
        private const long DefaultBackgroundColor = 4294111986;     // (0xFFF2F2F2)
        /// <summary>
        /// Border thickness defaults to 1 when absent, which gives text padding 2 + (2 − 1) = 3 on
        /// every side.
        /// </summary>
        private const long DefaultBorderColor = 4278190080;         // (0xFF000000)
        /// <summary>
        /// Reference size for the arrow. ArrowScale is FontSize divided by this value, so font 24
        /// draws the arrow at 1.5 and font 16 at 1.
        /// </summary>
        private const double DefaultFontSize = 16d;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DynamicTextStyleViewModel"/>.
        /// </summary>
        /// <param name="controlType">Тип элемента управления представления векторного графического объекта.</param>
        /// <param name="displayName">Название элемента управления представления векторного графического объекта.</param>
        /// <param name="description">Описание элемента управления представления векторного графического объекта.</param>
        /// <param name="imageResourceName">Имя ресурса изображения, которое будет отображено на панели элементов
        ///    целевого редактора векторного графического объекта.
        /// </param>
        /// <param name="defaultSize">Начальные высота и ширина элемента управления представления векторного графического объекта.
        ///    Может иметь значение NULL, если создаваемые экземпляры элемента управления представления векторного графического объекта
        ///    имеют индивидуальные размеры.
        /// </param>
        /// <param name="properties">Свойства элемента управления представления векторного графического объекта.</param>
        /// <param name="isApplied">Признак того, является ли примененным элемент управления представления векторного графического объекта.</param>
        public DynamicTextStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
        { }


        /// <summary>
        /// Возвращает текст, который отображает элемент управления представления векторного графического объекта.
        /// </summary>
        public string Text => Resources.Text;

        /// <summary>
        /// Возвращает цвет текста.
        /// </summary>
        public Color ForegroundColor => ToColor(FindColorValue("Foreground", DefaultForegroundColor));

        /// <summary>
        /// Возвращает цвет фона.
        /// </summary>
        public Color BackgroundColor => GetBackgroundColor(FindColorValue(nameof(BackgroundColor), DefaultBackgroundColor), FindBooleanValue("IsBackgroundVisible", true));

        /// <summary>
        /// Возвращает толщину границы динамического текста.
        /// </summary>
        public override int BorderThickness => (int)FindEnumValue(nameof(BorderThickness), DomainLayer.Enums.BorderThickness.Thickness1);

        /// <summary>
        /// Возвращает цвет границы схемы.
        /// </summary>
        public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

        /// <summary>
        /// Возвращает отступ.
        /// </summary>
        public override Thickness Padding => CalculateTextPadding(BorderThickness);

        /// <summary>
        /// Возвращает горизонтальное выравнивание динамического текста.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment => HorizontalAlignment.Left;

        /// <summary>
        /// Возвращает границу для TextBlock.
        /// </summary>
        public Thickness TextMargin => new Thickness(0d);

        /// <summary>
        /// Возвращает границу для Arrow.
        /// </summary>
        public Thickness ArrowMargin => new Thickness(0d);

        /// <summary>
        /// Возвращает масштабирование стрелки в зависимости от размера шрифта.
        /// </summary>
        public double ArrowScale => FontSize / DefaultFontSize;

        /// <summary>
        /// Возвращает видимость стрелки.
        /// </summary>
        public bool IsArrowVisible => true;
    }
}
