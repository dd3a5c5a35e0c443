/*
 * Backs a WPF user control with no fields, handlers or logic in code, so its content comes from
 * XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for BarSimulationView.xaml
    /// </summary>
    public partial class BarSimulationView : UserControl
    {
        /// <summary>
        /// Public and parameterless, as XAML needs this to create the control by type.
        /// </summary>
        public BarSimulationView()
        {
            InitializeComponent();
        }
    }
}
