/*
 * Code-behind for the real-time graph editor view that only loads its XAML.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Editor;

public partial class RealTimeGraphView : UserControl
{
    public RealTimeGraphView()
    {
        InitializeComponent();
    }
}
