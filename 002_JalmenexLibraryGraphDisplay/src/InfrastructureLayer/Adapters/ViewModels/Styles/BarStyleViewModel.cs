using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления шкалы в предварительном просмотре.
    /// </summary>
    internal sealed class BarStyleViewModel : FontSizeControlStyleViewModel
    {
        /// <summary>
        /// Combined border and padding width kept inside the edge; Padding subtracts the border
        /// thickness from it.
        /// </summary>
        private const int DefaultPadding = 3;
        private const long DefaultColor = 4283215696;               // (0xFF4CAF50)
        private const long DefaultBackgroundColor = 4294111986;     // (0xFFF2F2F2)
        private const long DefaultBorderColor = 4278190080;         // (0xFF000000)

        /// <summary>
        /// Fixed sample shown as the bar's value text.
        /// </summary>
        private const string DefaultText = "75";

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="BarStyleViewModel"/>.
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
        public BarStyleViewModel(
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
        /// Orientation follows the current size. A taller-than-wide bar is vertical; a square one
        /// counts as horizontal.
        /// </summary>
        public bool IsVertical => Width < Height;

        public bool IsHorizontal => !IsVertical;

        /// <summary>
        /// Возвращает активный цвет.
        /// </summary>
        public Color ActiveColor => ToColor(FindColorValue(nameof(Color), DefaultColor));

        /// <summary>
        /// The value text stays hidden unless the style has a ValueVisibility property set to true.
        /// </summary>
        public bool IsTextVisible => FindBooleanValue("ValueVisibility", false);

        /// <summary>
        /// Возвращает текст, который отображает элемент управления представления векторного графического объекта.
        /// </summary>
        public string Text => DefaultText;

        /// <summary>
        /// Возвращает толщину границы элемента управления представления векторного графического объекта.
        /// </summary>
        public override int BorderThickness => (int)FindEnumValue(nameof(BorderThickness), DomainLayer.Enums.BorderThickness.Thickness1);

        /// <summary>
        /// Возвращает цвет границы элемента управления представления векторного графического объекта.
        /// </summary>
        public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

        /// <summary>
        /// Возвращает цвет фона схемы.
        /// </summary>
        public Color BackgroundColor => GetBackgroundColor(FindColorValue(nameof(BackgroundColor), DefaultBackgroundColor), FindBooleanValue("IsBackgroundVisible", true));


        /// <summary>
        /// Thickness 1 gives padding 2, and thickness 3 or more gives 0. The maximum keeps it from
        /// going negative.
        /// </summary>
        public override Thickness Padding => new Thickness(Math.Max(DefaultPadding - BorderThickness, 0));
    }
}
