/*
 * Provides a behavior attached to a TextBox that rejects typed input whenever the resulting text
 * would not parse as a float in the current culture.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;

internal class FloatOnlyBehavior : Behavior<TextBox>
{
    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.PreviewTextInput += OnPreviewTextInput;
    }

    protected override void OnDetaching()
    {
        if (AssociatedObject != null)
        {
            // Unsubscribes so that a detached behavior stops filtering input on the box.
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
        }

        base.OnDetaching();
    }

    private void OnPreviewTextInput(object sender, TextCompositionEventArgs args)
    {
        if (args.Source is not TextBox textBox)
        {
            return;
        }

        // Builds the text as it would read after the keystroke: the selection is removed and the
        // new text is inserted at the caret. Typing "a" after "12" gives "12a", which fails to
        // parse, so Handled is set and the character is dropped. A lone "-" also fails to parse,
        // so it cannot be typed into an empty box.
        string text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, args.Text);
        args.Handled = !float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out _);
    }
}
