using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{

    // Adds a behavior that allows you to cancel selection on the list
    // It was necessary so that when a press button was clicked the item was not selected anywhere 
    // This causes problems with the "Route" tab, it is selected and remains selected. An ambiguity arises as to which route we edit
    public class CanceledSelectionBehavior : Behavior<ListBox>
    {
        public static readonly DependencyProperty SelectionChangingCommandProperty
            = DependencyProperty.Register("SelectionChangingCommand",
                typeof(ICommand),
                typeof(CanceledSelectionBehavior));

        public ICommand SelectionChangingCommand
        {
            get => (ICommand)GetValue(SelectionChangingCommandProperty);
            set => SetValue(SelectionChangingCommandProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            base.OnDetaching();
        }

        /// <summary>
        /// Runs in the preview phase so the command can veto the click before the ListBox changes
        /// its selection. Setting Handled stops the item from becoming selected.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource may be a text run or a border inside the item template, so the code
            // climbs to the containing ListBoxItem. Clicks outside any item are ignored.
            var clickedItem = FindAncestor<ListBoxItem>(e.OriginalSource as DependencyObject);
            if (clickedItem == null)
                return;

            var info = new SelectionChangingEventArgs(clickedItem.DataContext);
            // The command receives the item's DataContext and may set Canceled. With no command
            // bound, the click always goes through.
            SelectionChangingCommand?.Execute(info);

            if (info.Canceled)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike VisualTreeExtensions.FindVisualParent, this version includes the starting element
        /// itself and accepts null.
        /// </summary>
        private static T? FindAncestor<T>(DependencyObject? current)
            where T : DependencyObject
        {
            while (current != null)
            {
                if (current is T match)
                {
                    return match;
                }
                current = VisualTreeHelper.GetParent(current);
            }

            return null;
        }
    }
}
