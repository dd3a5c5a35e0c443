/*
 * Supplies the code side of a WPF user control whose only work is loading its XAML layout.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for IpEditorSimulationView.xaml
    /// </summary>
    public partial class IpEditorSimulationView : UserControl
    {
        public IpEditorSimulationView()
        {
            // Builds the element tree from the markup; removing this call leaves the control
            // empty.
            InitializeComponent();
        }
    }
}
