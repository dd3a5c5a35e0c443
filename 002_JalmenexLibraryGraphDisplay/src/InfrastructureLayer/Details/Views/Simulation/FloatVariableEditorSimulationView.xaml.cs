/*
 * Gives a WPF user control a code side that holds no state and only loads its XAML layout.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for FloatVariableEditorSimulationView.xaml
    /// </summary>
    public partial class FloatVariableEditorSimulationView : UserControl
    {
        public FloatVariableEditorSimulationView()
        {
            // Loads the markup; code that uses named elements must come after this line, not
            // before it.
            InitializeComponent();
        }
    }
}
