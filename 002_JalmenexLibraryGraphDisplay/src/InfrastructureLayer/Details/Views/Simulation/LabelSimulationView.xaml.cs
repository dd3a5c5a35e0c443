/*
 * Backs a WPF user control with no state or handlers in code, so its content comes from XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for LabelSimulationView.xaml
    /// </summary>
    public partial class LabelSimulationView : UserControl
    {
        public LabelSimulationView()
        {
            // Loads the markup; any later code that uses named elements has to run after this
            // line.
            InitializeComponent();
        }
    }
}
