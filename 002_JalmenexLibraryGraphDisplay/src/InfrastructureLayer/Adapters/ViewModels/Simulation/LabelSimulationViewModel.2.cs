/*
 * Builds a read-only snapshot of a label for simulation: font size, text, alignment and foreground
 * colour are read once from the control's properties in the constructor and cannot change
 * afterwards.
 */
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;
using HorizontalAlignment = Jalmenex.LibraryGraphDisplay.DomainLayer.Enums.HorizontalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public class LabelSimulationViewModel : ControlSimulationViewModel
    {
        public LabelSimulationViewModel(VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            FontSize = GetPropertyValue<int>("FontSize");
            Text = GetPropertyValue<string>("Text");

            var horizontalAlignment = GetPropertyValue<HorizontalAlignment>("HorizontalAlignment");
            // The stored alignment is the domain enum, aliased at the top so it does not clash
            // with the WPF HorizontalAlignment type of the property; the converter maps one to the
            // other.
            HorizontalAlignment = AlignmentConverter.ToHorizontalAlignment(horizontalAlignment);
            // Colours are stored as long values and converted to a WPF Color.
            ForegroundColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Foreground"));
        }

        public int FontSize { get; }

        public string Text { get; }

        public System.Windows.HorizontalAlignment HorizontalAlignment { get; }

        public Color ForegroundColor { get; }
    }
}
