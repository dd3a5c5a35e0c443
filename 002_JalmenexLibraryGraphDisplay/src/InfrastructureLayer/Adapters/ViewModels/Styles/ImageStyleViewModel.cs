using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Color = System.Windows.Media.Color;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления изображения в предварительном просмотре.
    /// </summary>
    internal sealed class ImageStyleViewModel : ControlStyleViewModel
    {
        /// <summary>
        /// Border thickness defaults to Thickness0 here, unlike the text-based styles, which
        /// default to Thickness1.
        /// </summary>
        private const long DefaultBorderColor = 4278190080;          // (0xFF000000);

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="ImageStyleViewModel"/>.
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
        public ImageStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
        {
            // The handler is empty, so a double-click bound to this command does nothing in the
            // preview.
            DoubleClickCommand = new RelayCommand(DoNothing);
            // Fixed preview size, set after the base constructor and so replacing any default
            // size. InitialWidth and InitialHeight keep the default-size values.
            Width = 120d;
            Height = 90d;
        }

        /// <summary>
        /// The preview never shows an image; bindings receive null.
        /// </summary>
        public ImageSource? Image => null;

        /// <summary>
        /// Возвращает команду обработки события двойного щелчка мыши над элементом
        /// управления представления векторного графического объекта.
        /// </summary>
        public ICommand DoubleClickCommand { get; }

        /// <summary>
        /// Возвращает толщину границы изображения.
        /// </summary>
        public int BorderThickness =>
            (int)FindEnumValue(nameof(BorderThickness), DomainLayer.Enums.BorderThickness.Thickness0);

        /// <summary>
        /// Возвращает цвет границы схемы.
        /// </summary>
        public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

        /// <summary>
        /// Не выполняет никаких действий.
        /// </summary>
        private void DoNothing()
        { }
    }
}
