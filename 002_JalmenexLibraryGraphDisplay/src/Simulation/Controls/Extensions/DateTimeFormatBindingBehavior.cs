/*
 * Rebuilds a date picker text box's Text binding once the box has loaded so that the shown date
 * uses a format picked through an attached property. The attached DateTimeStyle value on the text
 * box is mapped by ToDateFormat into the binding's StringFormat. Loaded can fire again when the
 * element re-enters the tree, and each time the binding is rebuilt from the current one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Enums;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class DateTimeFormatBindingBehavior : Behavior<DatePickerTextBox>
    {
        /// <summary>
        /// Defaults to DayMonthYear and is read from the associated text box, so it must be set on
        /// the DatePickerTextBox rather than on the behavior.
        /// </summary>
        public static readonly DependencyProperty DateTimeStyleProperty =
            DependencyProperty.RegisterAttached(
                "DateTimeStyle", typeof(DateTimeExtendedStyle), typeof(DateTimeFormatBindingBehavior),
                new PropertyMetadata(DateTimeExtendedStyle.DayMonthYear)
            );

        public static DateTimeExtendedStyle GetDateTimeStyle(
            DependencyObject obj
        ) => (DateTimeExtendedStyle)obj.GetValue(DateTimeStyleProperty);

        public static void SetDateTimeStyle(
            DependencyObject obj, DateTimeExtendedStyle value
        ) => obj.SetValue(DateTimeStyleProperty, value);

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Binding binding = BindingOperations.GetBinding(
                AssociatedObject, TextBox.TextProperty
            );

            // Only Path, Mode and RelativeSource are carried over; other settings of the old
            // binding, such as a Converter, are not copied.
            Binding newbinding = new()
            {
                Path = binding.Path,
                Mode = binding.Mode,
                RelativeSource = binding.RelativeSource,
                StringFormat = GetDateTimeStyle(AssociatedObject).ToDateFormat()
            };

            BindingOperations.SetBinding(
                AssociatedObject, TextBox.TextProperty, newbinding
            );
        }
    }
}
