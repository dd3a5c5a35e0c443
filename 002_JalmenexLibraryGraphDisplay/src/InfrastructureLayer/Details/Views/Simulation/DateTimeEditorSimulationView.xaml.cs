/*
 * Backs a WPF user control that keeps no state in code and takes all its content from XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for DateTimeEditorSimulationView.xaml
    /// </summary>
    public partial class DateTimeEditorSimulationView : UserControl
    {
        /// <summary>
        /// Has no parameters, so XAML and templates can create the control by type alone.
        /// </summary>
        public DateTimeEditorSimulationView()
        {
            InitializeComponent();
        }
    }
}
