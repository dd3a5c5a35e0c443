/*
 * Code-behind for the real-time graph simulation view that only loads its XAML.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Simulation;

public partial class RealTimeGraphSimulationView : UserControl
{
    public RealTimeGraphSimulationView()
    {
        InitializeComponent();
    }
}
