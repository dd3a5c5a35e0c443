/*
 * Code-behind for the screen selection window; besides loading its markup, it moves keyboard focus
 * to the sender when a list selection changes.
 */
using System.Windows;
using System.Windows.Controls;


namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ScreenSelection.Views
{

    public partial class ScreenSelectorView : Window
    {
        public ScreenSelectorView()
        {
            InitializeComponent();
        }

        private void ListBoxOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is UIElement element)
                element.Focus();
        }
    }
}
