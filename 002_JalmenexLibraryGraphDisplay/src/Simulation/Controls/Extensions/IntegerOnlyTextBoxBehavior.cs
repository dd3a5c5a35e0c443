/*
 * Accepts proposed text only when it is an unsigned integer.
 */
namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class IntegerOnlyTextBoxBehavior : MaskedTextBoxBehavior
    {
        /// <summary>
        /// The minus check rejects "-0", which uint.TryParse accepts.
        /// </summary>
        protected override bool IsValid(string input) =>
            !input.StartsWith("-") && uint.TryParse(input, out _);
    }
}
