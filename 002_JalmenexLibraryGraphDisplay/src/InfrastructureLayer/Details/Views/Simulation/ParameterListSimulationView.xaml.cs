/*
 * Gives a WPF user control a code side that keeps no state and just loads its XAML-defined layout.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for ParameterListSimulationView.xaml
    /// </summary>
    public partial class ParameterListSimulationView : UserControl
    {
        public ParameterListSimulationView()
        {
            // Builds the element tree from the markup; without this call the control renders
            // empty.
            InitializeComponent();
        }
    }
}
