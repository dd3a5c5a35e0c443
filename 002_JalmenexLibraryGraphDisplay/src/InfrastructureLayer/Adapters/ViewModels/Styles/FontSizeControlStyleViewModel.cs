using System.Collections.Generic;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles
{
    /// <summary>
    /// Предоставляет базовые свойства представления стиля управляющего элемента.
    /// </summary>
    internal abstract class FontSizeControlStyleViewModel : ControlStyleViewModel
    {
        protected FontSizeControlStyleViewModel(
            string controlType,
            string displayName,
            string description,
            string imageResourceName,
            Size? defaultSize,
            IReadOnlyList<StylePropertyViewModel> properties,
            bool isApplied)
            : base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
        {
            // This runs inside the base constructor. Overrides of ResizeByHeightOnFontSizeChange,
            // BorderThickness and Padding are therefore called before the derived constructor
            // body, so they must not rely on anything it sets.
            InitializeControlSizeByFontSize();
        }

        private void InitializeControlSizeByFontSize()
        {
            const int initialFontSize = 16;
            double initialHeightMin = CalculateMinHeight(initialFontSize);
            // The ratio records how far the default height exceeds the minimum for font 16. Height
            // 40 over a minimum of 20 gives 2, so a font whose minimum is 30 resizes the control
            // to 60. A non-positive minimum leaves it NaN and disables resizing.
            InitialHeightToMinHeightRatio = initialHeightMin > 0 ? Height / initialHeightMin : double.NaN;

            // At font 16 the default size already fits.
            if (FontSize != initialFontSize && !double.IsNaN(InitialHeightToMinHeightRatio))
            {
                ResizeByHeightOnFontSizeChange( CalculateMinHeight(FontSize) * InitialHeightToMinHeightRatio);
            }
        }

        /// <summary>
        /// Возвращает базовый размер шрифта элемента управления (в условных пикселах).
        /// </summary>
        public int FontSize =>
            (int)FindEnumValue(nameof(FontSize), DefaultFontsSizes.Size16);

        protected override void OnFontSizeChanged()
        {
            if (!double.IsNaN(InitialHeightToMinHeightRatio))
            {
                ResizeByHeightOnFontSizeChange(CalculateMinHeight(FontSize) * InitialHeightToMinHeightRatio);
            }

            base.OnFontSizeChanged();
        }

        /// <summary>
        /// Возвращает толщину границы элемента управления представления векторного графического объекта.
        /// </summary>
        public abstract int BorderThickness { get; }

        /// <summary>
        /// Возвращает отступы элемента управления.
        /// </summary>
        public abstract Thickness Padding { get; }

        /// <summary>
        /// Изменяет размеры элемента при изменении высоты при изменении размера шрифта.
        /// </summary>
        /// <param name="newHeight">Новая высота.</param>
        protected virtual void ResizeByHeightOnFontSizeChange(double newHeight) => ResizeByHeight(newHeight);

        /// <summary>
        /// Обеспечивает вычисление минимальной высоты управляющего элемента.
        /// </summary>
        /// <param name="fontSize">Размер шрифта.</param>
        /// <returns>Минимальная высота.</returns>
        protected double CalculateMinHeight(int fontSize) =>
            TextHeightService.CalculateHeight(fontSize, BorderThickness, Padding);
    }
}
