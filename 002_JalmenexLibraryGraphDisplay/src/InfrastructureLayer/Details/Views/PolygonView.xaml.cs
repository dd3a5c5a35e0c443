/*
 * Code-behind for a WPF user control that only loads its markup, so its visuals and bindings come
 * from XAML.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views
{
    /// <summary>
    /// Interaktionslogik für PolygonView.xaml
    /// </summary>
    public partial class PolygonView : UserControl
    {
        #region constructors
        public PolygonView()
        {
            // Creates the elements declared in the XAML and makes this instance their root.
            InitializeComponent();
        }
        #endregion constructors
    }
}
