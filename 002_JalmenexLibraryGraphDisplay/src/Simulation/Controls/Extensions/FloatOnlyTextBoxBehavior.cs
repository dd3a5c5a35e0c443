/*
 * Lets typed or pasted text through only when it can still become a floating-point number, with
 * comma or dot as the separator.
 */
using System.Globalization;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class FloatOnlyTextBoxBehavior : MaskedTextBoxBehavior
    {
        protected override bool IsValid(string input)
        {
            // "1,5" is checked as "1.5".
            input = input.Replace(",", ".");

            if (input.Count(item => item.Equals('.')) > 1)
            {
                return false;
            }

            // A separator still being typed, as in "3.", is checked as "3".
            if (input.Length > 0 && input[^1] == '.')
            {
                input = input[0..^1];
            }

            // A lone "-" passes when the box is empty or all of its text is selected.
            if (!float.TryParse(
                input, NumberStyles.Float,
                CultureInfo.InvariantCulture, out _
            ) && (
                !string.IsNullOrEmpty(AssociatedObject.Text) || input != "-"
            ) && (
                AssociatedObject.SelectionLength
                != AssociatedObject.Text.Length || input != "-"
            ))
            {
                return false;
            }

            return true;
        }
    }
}
