/*
 * Backs a WPF user control that keeps no logic in code, so all its content is declared in XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views
{
    /// <summary>
    /// Interaktionslogik für TumblerView.xaml
    /// </summary>
    public partial class TumblerView : UserControl
    {
        #region constructors
        public TumblerView()
        {
            // Builds the element tree from the XAML; if this call is removed, nothing is shown.
            InitializeComponent();
        }
        #endregion constructors
    }
}
