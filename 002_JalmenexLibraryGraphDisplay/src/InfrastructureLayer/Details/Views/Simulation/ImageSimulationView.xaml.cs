/*
 * Backs a WPF user control whose content is declared in XAML, with no state or handlers in code.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for ImageSimulationView.xaml
    /// </summary>
    public partial class ImageSimulationView : UserControl
    {
        public ImageSimulationView()
        {
            // Builds the element tree from the XAML; without it the control has no visible
            // content.
            InitializeComponent();
        }
    }
}
