using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления схемы в предварительном просмотре.
    /// </summary>
    internal sealed class IndicationStyleViewModel : ControlStyleViewModel
    {
        /// <summary>
        /// Read from the ColorFalse key, like button and ellipse. Unlike the ellipse, the alpha
        /// channel is never changed.
        /// </summary>
        private const long DefaultColorFalse = 4287137928;            // (0xFF888888)
        /// <summary>
        /// Border thickness defaults to Thickness0. There is no font-driven sizing, so the size
        /// stays at the default size.
        /// </summary>
        private const long DefaultBorderColor = 4278190080;          // (0xFF000000)

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="IndicationStyleViewModel"/>.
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
        public IndicationStyleViewModel(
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
        /// Возвращает активный цвет.
        /// </summary>
        public Color ActiveColor => ToColor(FindColorValue("ColorFalse", DefaultColorFalse));

        /// <summary>
        /// Возвращает толщину границы элемента управления представления векторного графического объекта.
        /// </summary>
        public int BorderThickness => (int)FindEnumValue(nameof(BorderThickness), DomainLayer.Enums.BorderThickness.Thickness0);

        /// <summary>
        /// Возвращает цвет границы схемы.
        /// </summary>
        public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));
    }
}
