/*
 * Gives the text box keyboard focus as soon as the mouse moves over it. It marks every MouseMove
 * as handled, so later handlers not registered for handled events never see it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class FocusOnMousEnterTextBoxBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseMove += OnTextBoxMouseMove;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.MouseMove -= OnTextBoxMouseMove;
        }

        private void OnTextBoxMouseMove(object sender, MouseEventArgs e)
        {
            // Focus is requested only once rather than on every mouse move.
            if (!AssociatedObject.IsFocused)
            {
                AssociatedObject.Focus();
            }

            e.Handled = true;
        }
    }
}
