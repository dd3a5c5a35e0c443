/*
 * Code-behind for the tumbler simulation view that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation;

public partial class TumblerSimulationView : UserControl
{
    public TumblerSimulationView()
    {
        InitializeComponent();
    }
}
