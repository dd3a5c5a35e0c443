/*
 * Builds an output by getting a generator value for FB.TON, then appending an output line for the
 * contract's "Value" followed by that generator value, which is returned.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
    internal sealed class OutputBuilder
    {
        internal static object Build(ProgramCode program, IBuilderContract ibc)
        {
            var m_index = program.Generator.Create(FB.TON);

            program.AddCodeLine(program.Generator.GetOutput((int)ibc.GetValueToBuilder("Value", program)));
            program.AddCodeLine(m_index);

            return m_index;
        }
    }
}
