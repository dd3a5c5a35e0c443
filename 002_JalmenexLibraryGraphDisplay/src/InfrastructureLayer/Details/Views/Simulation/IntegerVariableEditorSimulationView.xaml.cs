/*
 * Backs a WPF user control that keeps no fields or logic in code, so XAML declares all of it.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for IntegerVariableEditorSimulationView.xaml
    /// </summary>
    public partial class IntegerVariableEditorSimulationView : UserControl
    {
        public IntegerVariableEditorSimulationView()
        {
            // Creates the elements declared in the markup and makes this instance their root.
            InitializeComponent();
        }
    }
}
