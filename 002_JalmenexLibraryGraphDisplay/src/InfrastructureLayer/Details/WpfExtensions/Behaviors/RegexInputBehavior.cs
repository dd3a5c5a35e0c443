/*
 * Blocks input to a TextBox that matches InvalidRegex. Typed text is tested per input event and
 * marked handled on a match, so it is not inserted. Pasted text is tested as one string, and the
 * whole paste is canceled on a match. Only the new fragment is tested, never the text it would
 * produce.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    internal sealed class RegexInputBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Registered under the name InvalidRegex, matching the CLR property rather than this
        /// field's name.
        /// </summary>
        public static readonly DependencyProperty RegexProperty =
            DependencyProperty.Register(
                nameof(InvalidRegex),
                typeof(Regex),
                typeof(RegexInputBehavior),
                new PropertyMetadata());

        public Regex InvalidRegex
        {
            get => (Regex)GetValue(RegexProperty);
            set => SetValue(RegexProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
            base.OnDetaching();
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = InvalidRegex.IsMatch(e.Text);
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (!e.DataObject.GetDataPresent(DataFormats.Text))
                return;

            if (e.DataObject.GetData(DataFormats.Text) is string clipboardValue 
                && InvalidRegex.IsMatch(clipboardValue))
            {
                // Example: with a pattern such as [^0-9], pasting "12a" is canceled as a whole,
                // while typing 1 and then 2 would pass.
                e.CancelCommand();
            }
        }
    }
}
