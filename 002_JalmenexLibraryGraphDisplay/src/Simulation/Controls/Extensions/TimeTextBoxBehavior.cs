/*
 * Masks a field of at most two digits to unsigned values up to a limit, and turns emptied text
 * into "00".
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class TimeTextBoxBehavior : MaskedTextBoxBehavior
    {
        /// <summary>
        /// Defaults to 0, so unless it is set only "0" and "00" are accepted. IsValid reads it from
        /// the behavior itself, so it must be set on the behavior, not on the TextBox.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.RegisterAttached(
                "MaxValue", typeof(int), typeof(TimeTextBoxBehavior),
                new PropertyMetadata(0)
            );

        public static int GetMaxValue(DependencyObject obj)
        {
            return (int)obj.GetValue(MaxValueProperty);
        }

        public static void SetMaxValue(DependencyObject obj, int value)
        {
            obj.SetValue(MaxValueProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.TextChanged += OnTextChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.TextChanged -= OnTextChanged;
        }

        private void OnTextChanged(
            object sender, TextChangedEventArgs e
        )
        {
            // Clearing the text, for example with Backspace, which IsValid never sees, leaves
            // "00".
            if (AssociatedObject.Text.Length == 0)
            {
                AssociatedObject.SetValue(
                    TextBox.TextProperty, "00"
                );
            }
        }

        /// <summary>
        /// With MaxValue 23, "7" and "23" pass, "24" fails the limit and "123" fails the length.
        /// </summary>
        protected override bool IsValid(string input) =>
            !input.StartsWith("-")
         && input.Length <= 2
         && uint.TryParse(input, out var value)
         && value <= GetMaxValue(this);
    }
}
