/*
 * Backs a WPF user control that keeps no state or logic in its code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views
{
    /// <summary>
    /// Interaktionslogik für LoadingImageEditorView.xaml
    /// </summary>
    public partial class LoadingImageEditorView : UserControl
    {
        #region constructors
        public LoadingImageEditorView()
        {
            // Builds the element tree from the XAML markup; without this call the control shows
            // nothing.
            InitializeComponent();
        }
        #endregion constructors
    }
}
