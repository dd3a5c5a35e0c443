/*
 * Accepts text that can still grow into a dotted IPv4 address, checking each part between dots as
 * it is typed.
 */
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class IpInputTextBoxBehavior : MaskedTextBoxBehavior
    {
        protected override bool IsValid(string input) => CanBeIp(input);

        private bool CanBeIp(string text)
        {
            // Empty text, a leading dot and two adjacent dots are rejected.
            if (string.IsNullOrWhiteSpace(text) || text[0] == '.' ||
                text.Contains(".."))
            {
                return false;
            }

            // "256", "1234" and "ab" are rejected, and a trailing dot as in "10." passes because
            // the empty part is filtered out.
            bool IsNotValidOctet(string o) => uint.TryParse(o, out var value) &&
                                              !o.StartsWith("-")
                                              ? value > 255 || o.Length > 3
                                              : true;

            if (text.Split('.').Where(o => o != "").Any(IsNotValidOctet))
            {
                return false;
            }

            return true;
        }
    }
}
