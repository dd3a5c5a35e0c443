/*
 * Serves as the base for masked text boxes, where a subclass supplies only IsValid. Typed
 * characters and pasted strings are merged into the current text at the selection, and the input
 * is cancelled when the merged result fails IsValid. Space is blocked outright because a TextBox
 * raises no PreviewTextInput for it. Backspace and Delete are not checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal abstract class MaskedTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Receives the whole text the box would hold after the change, not just the new
        /// characters.
        /// </summary>
        protected abstract bool IsValid(string input);

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PreviewTextInput += OnTextBoxPreviewTextInput;
            AssociatedObject.PreviewKeyDown += OnTextBoxKeyDown;

            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.PreviewTextInput -= OnTextBoxPreviewTextInput;
            AssociatedObject.PreviewKeyDown -= OnTextBoxKeyDown;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
        }

        private void OnTextBoxPreviewTextInput(
            object sender, TextCompositionEventArgs e
        )
        {
            // Setting Handled drops the typed character.
            e.Handled = !IsValid(ComposeText(e.Text));
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Data that isn't a string is left alone, so the paste goes ahead.
            if (e.SourceDataObject.GetData(e.FormatToApply) is not string text)
            {
                return;
            }

            if (IsValid(ComposeText(text)))
            {
                return;
            }

            e.Handled = true;
            // Cancelling the command stops the paste from reaching the text.
            e.CancelCommand();
        }

        private string ComposeText(string changedText)
        {
            string currentText = AssociatedObject.Text;
            int selectionStart = AssociatedObject.SelectionStart;
            int selectionLength = AssociatedObject.SelectionLength;

            // With "1234", selection start 1 and length 2, typing "9" gives "194".
            return currentText.Remove(selectionStart, selectionLength)
                              .Insert(selectionStart, changedText);
        }
    }
}
