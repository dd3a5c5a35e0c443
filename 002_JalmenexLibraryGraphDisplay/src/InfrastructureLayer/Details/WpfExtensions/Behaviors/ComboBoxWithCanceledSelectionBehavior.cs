/*
 * Keeps a ComboBox's shown selection under view-model control. When the user picks an index other
 * than SelectedItemIndex and UpdateSelectedIndex is set, the picked index goes to the command. The
 * ComboBox is then set back to SelectedItemIndex, so the view model decides the outcome by
 * updating that bound value or leaving it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    // Adds a behavior that allows you to cancel the change in a combobox with canceled selection
    public sealed class ComboBoxWithCanceledSelectionBehavior : Behavior<ComboBox>
    {
        public static readonly DependencyProperty UpdateSelectedIndexProperty =
            DependencyProperty.RegisterAttached("UpdateSelectedIndex",
                typeof(ICommand),
                typeof(ComboBoxWithCanceledSelectionBehavior),
                new PropertyMetadata());

        public static readonly DependencyProperty SelectedItemIndexProperty =
            DependencyProperty.RegisterAttached("SelectedItemIndex",
                typeof(int),
                typeof(ComboBoxWithCanceledSelectionBehavior),
                new PropertyMetadata(default(int)));

        public ICommand? UpdateSelectedIndex
        {
            get => (ICommand?)GetValue(UpdateSelectedIndexProperty);
            set => SetValue(UpdateSelectedIndexProperty, value);
        }

        public int SelectedItemIndex
        {
            get => (int)GetValue(SelectedItemIndexProperty);
            set => SetValue(SelectedItemIndexProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += OnComboboxSelectionChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= OnComboboxSelectionChanged;
        }

        private void OnComboboxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resetting SelectedIndex below raises SelectionChanged again; the index then equals
            // SelectedItemIndex, so this check ends the repeat.
            if (AssociatedObject.SelectedIndex == SelectedItemIndex || UpdateSelectedIndex == null)
                return;

            UpdateSelectedIndex.Execute(AssociatedObject.SelectedIndex);
            // Example: SelectedItemIndex is 1 and the user picks 3; the command runs with 3, and
            // if SelectedItemIndex is still 1 afterwards the box snaps back to 1, while if it
            // became 3 the box stays on 3.
            AssociatedObject.SelectedIndex = SelectedItemIndex;
        }
    }
}
