/*
 * WPF behavior that keeps a TextBox's text a parseable float by checking each piece of typed text
 * before the box accepts it.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;

using ControlsProperties.Models;
using Microsoft.Xaml.Behaviors;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

class FloatOnlyBehavior : Behavior<TextBox>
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

        // Builds the text the box would hold once the typed text replaces the current selection;
        // with "12", the caret at 1 and nothing selected, typing "a" gives "1a2".
        var proposedText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength)
            .Insert(textBox.SelectionStart, args.Text);

        // Marking the event handled drops the input, so "1a2" fails to parse under the current
        // culture and the "a" never reaches the box.
        args.Handled = !float.TryParse(proposedText, NumberStyles.Float,
            CultureInfo.CurrentCulture, out _);
    }
}
