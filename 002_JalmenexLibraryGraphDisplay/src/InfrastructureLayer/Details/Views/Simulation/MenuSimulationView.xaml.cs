/*
 * Backs a WPF user control whose layout is declared in XAML, with no logic of its own in code.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;


namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation
{
    /// <summary>
    /// Interaction logic for MenuSimulationView.xaml
    /// </summary>
    public partial class MenuSimulationView : UserControl
    {
        /// <summary>
        /// Has no parameters, so XAML and templates can create the control by type alone.
        /// </summary>
        public MenuSimulationView()
        {
            InitializeComponent();
        }
    }
}
