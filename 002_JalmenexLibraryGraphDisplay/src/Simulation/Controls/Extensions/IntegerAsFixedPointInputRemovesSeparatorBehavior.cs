/*
 * When the text box gains focus, removes every invariant decimal separator (a dot), so "12.34"
 * becomes "1234" for editing. A comma is left in place, and nothing in this behavior puts the dot
 * back.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class IntegerAsFixedPointInputRemovesSeparatorBehavior :
        Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.GotFocus += OnTextBoxGotFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.GotFocus -= OnTextBoxGotFocus;
        }

        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Text = AssociatedObject.Text.Replace(
                CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator,
                ""
            );
        }
    }
}
