/*
 * Code-behind for the toggle buttons simulation view that only loads its XAML.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation;

public partial class ToggleButtonsSimulationView : UserControl
{
    public ToggleButtonsSimulationView()
    {
        InitializeComponent();
    }
}
