/*
 * Presents a static text label in the simulation. Font size, text, horizontal alignment and text
 * colour are read from the control's properties once in the constructor and exposed as read-only
 * values. The alignment and colour are converted to their WPF types.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System.Windows;
    using System.Windows.Media;
    using Jalmenex.GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.Converters;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.Simulation;

    /// <summary>
    /// Представление для текстовой метки на симуляции.
    /// </summary>
    public class LabelSimulationViewModel : ControlSimulationViewModel
    {
        public LabelSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            FontSize = GetPropertyValue<int>(nameof(FontSize));
            Text = GetPropertyValue<string>(nameof(Text));
            // The stored alignment uses the project's own enum and is mapped here to the WPF
            // HorizontalAlignment.
            HorizontalAlignment = AlignmentConverter.ToHorizontalAlignment(
                GetPropertyValue<Enums.HorizontalAlignment>(nameof(HorizontalAlignment)));
            ForegroundColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Foreground"));
        }

        /// <summary>
        /// Размер шрифта.
        /// </summary>
        public int FontSize { get; }

        /// <summary>
        /// Отображаемый текст.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Выравнивание по горизонтали.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; }

        /// <summary>
        /// Цвет текста.
        /// </summary>
        public Color ForegroundColor { get; }
    }
}
