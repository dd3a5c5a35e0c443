/*
 * Code-behind for a WPF user control whose constructor loads its XAML layout and does nothing
 * more.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for DynamicTextSimulationView.xaml
    /// </summary>
    public partial class DynamicTextSimulationView : UserControl
    {
        public DynamicTextSimulationView()
        {
            // Builds the element tree from the markup; if this call is removed, the control
            // renders empty.
            InitializeComponent();
        }
    }
}
