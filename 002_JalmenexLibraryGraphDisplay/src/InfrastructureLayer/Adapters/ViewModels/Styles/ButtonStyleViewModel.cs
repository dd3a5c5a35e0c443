using System;
using System.Collections.Generic;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;
using Jalmenex.LibraryGraphDisplay.Properties;
using Color = System.Windows.Media.Color;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;


namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет свойства представления кнопки объекта в предварительном просмотре. 
    /// </summary>
    internal sealed class ButtonStyleViewModel : FontSizeControlStyleViewModel
    {
        /// <summary>
        /// The defaults are looked up under the ColorFalse, LineColorFalse and
        /// TextFalseForegroundColor keys rather than under the property names they back.
        /// </summary>
        private const long DefaultColorFalse = 4290822336;          // (0xFFC0C0C0)
        private const long DefaultLineColorFalse = 4278190080;      // (0xFF000000)
        private const long DefaultTextFalseForegroundColor = 4278190080;    // (0xFF000000)

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="ButtonStyleViewModel"/>.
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
        public ButtonStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied) =>
            UpdateControlSize();

        /// <summary>
        /// Возвращает текст, который отображает схема.
        /// </summary>
        public string Text => Resources.Text;

        /// <summary>
        /// Возвращает тип кнопки.
        /// </summary>
        public ButtonType ButtonType => FindEnumValue(nameof(ButtonType), ButtonType.Rectangle);

        /// <summary>
        /// Возвращает значение, определяющее круглую кнопку.
        /// </summary>
        public bool IsCircle => ButtonType == ButtonType.Circle;

        /// <summary>
        /// Возвращает радиус угла кнопки.
        /// </summary>
        public long CornerRadius => IsCircle ? (long)(Height / 2) : FindLongValue(nameof(CornerRadius), 0);

        /// <summary>
        /// Возвращает толщину линии кнопки.
        /// </summary>
        public int ShapeThickness => (int)FindEnumValue(nameof(ShapeThickness), DomainLayer.Enums.ShapeThickness.Thickness1);

        /// <summary>
        /// Возвращает цвет границы кнопки.
        /// </summary>
        public Color BackgroundBorder => ToColor(FindColorValue("ColorFalse", DefaultColorFalse));

        /// <summary>
        /// Возвращает цвет кнопки.
        /// </summary>
        public Color BorderBrush => ToColor(FindColorValue("LineColorFalse", DefaultLineColorFalse));

        /// <summary>
        /// Возвращает цвет текста кнопки.
        /// </summary>
        public Color Foreground => ToColor(FindColorValue("TextFalseForegroundColor", DefaultTextFalseForegroundColor));

        /// <summary>
        /// Возвращает горизонтальное выравнивание кнопки.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment => AlignmentConverter.ToHorizontalAlignment(
            FindEnumValue(nameof(HorizontalAlignment), Enums.HorizontalAlignment.Center));

        /// <summary>
        /// Возвращает вертикальное выравнивание кнопки.
        /// </summary>
        public VerticalAlignment VerticalAlignment => AlignmentConverter.ToVerticalAlignment(
            FindEnumValue(nameof(VerticalAlignment), Enums.VerticalAlignment.Center));

        /// <summary>
        /// Возвращает значение, задающее внутренний отступ в границах кнопки.
        /// </summary>
        public override Thickness Padding => CalculateTextPadding(ShapeThickness);

        /// <summary>
        /// Возвращает значение, задающее границу кнопки.
        /// </summary>
        public override int BorderThickness => (int)FindEnumValue(nameof(ShapeThickness), DomainLayer.Enums.ShapeThickness.Thickness1);

        /// <inheritdoc />
        protected override void ResizeByHeightOnFontSizeChange(double newHeight)
        {
            // A circle is resized by UpdateControlSize, which forces equal sides. The base resize
            // would keep the initial width-to-height ratio and turn it into an ellipse.
            if (IsCircle)
            {
                UpdateControlSize();
                return;
            }

            base.ResizeByHeightOnFontSizeChange(newHeight);
        }

        /// <inheritdoc />
        protected override void OnStylePropertiesChanged()
        {
            // Size is recalculated before all properties are announced, so listeners read the new
            // Width and Height. This also covers switching between circle and rectangle.
            UpdateControlSize();
            base.OnStylePropertiesChanged();
        }

        /// <summary>
        /// Обновляет размер элемента управления.
        /// </summary>
        private void UpdateControlSize()
        {
            // Without a default size the ratio and the initial height are NaN, so the current size
            // is left as it is. A non-positive initial height would make the division below
            // meaningless.
            double propertyRatio = InitialHeightToMinHeightRatio;
            if (double.IsNaN(propertyRatio) || InitialHeight <= 0)
                return;

            // Scale is the current minimum height times the ratio over the initial height.
            // Example: minimum 20 at font 16 and 30 now, with a 100×40 default, gives 1.5 and a
            // 150×60 button. Shape thickness feeds the minimum through BorderThickness and
            // Padding, so changing it resizes the button too.
            double scale = CalculateMinHeight(FontSize) * propertyRatio / InitialHeight;
            if (IsCircle)
            {
                // The circle takes the smaller initial side so it fits: 100×40 at scale 1.5 gives
                // 60×60.
                double size = Math.Min(InitialWidth, InitialHeight) * scale;
                Width = size;
                Height = size;
                return;
            }

            Width = InitialWidth * scale;
            Height = InitialHeight * scale;
        }
    }
}
