/*
 * Whether a variable is an input (0) or an output (1).
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum VariableInputOutputType
    {
        Input = 0,

        Output = 1
    }
}
