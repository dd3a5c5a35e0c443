/*
 * Backs a WPF user control with no logic in code, so its shape and bindings come from XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for EllipseSimulationView.xaml
    /// </summary>
    public partial class EllipseSimulationView : UserControl
    {
        public EllipseSimulationView()
        {
            // Creates the elements declared in the XAML and connects any named ones to this
            // instance.
            InitializeComponent();
        }
    }
}
