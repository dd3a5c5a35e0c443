/*
 * Backs a WPF user control with no fields or logic in code, so its visuals come from XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for PolygonSimulationView.xaml
    /// </summary>
    public partial class PolygonSimulationView : UserControl
    {
        public PolygonSimulationView()
        {
            // Creates the elements declared in the markup and makes this instance their root.
            InitializeComponent();
        }
    }
}
