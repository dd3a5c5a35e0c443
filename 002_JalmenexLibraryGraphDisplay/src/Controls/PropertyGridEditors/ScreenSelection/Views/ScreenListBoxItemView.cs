/*
 * Code-behind for a list item control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection.Views
{

    public partial class ScreenListBoxItemView : UserControl
    {
        public ScreenListBoxItemView()
        {
            InitializeComponent();
        }
    }
}
