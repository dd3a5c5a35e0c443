/*
 * Supplies the code side of a WPF user control whose only job here is loading its XAML layout.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for ButtonSimulationView.xaml
    /// </summary>
    public partial class ButtonSimulationView : UserControl
    {
        public ButtonSimulationView()
        {
            // Loads the markup; any code added later that touches named elements must run after
            // this call.
            InitializeComponent();
        }
    }
}
