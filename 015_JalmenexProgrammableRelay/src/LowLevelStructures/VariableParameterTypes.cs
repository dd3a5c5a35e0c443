/*
 * Parameter value kinds numbered 0 to 4, with Untyped as zero.
 */
namespace Jalmenex.ProgrammableRelay.LowLevelStructures
{
    public enum VariableParameterTypes
    {
        Untyped = 0,

        Unsigned = 1,

        Signed = 2,

        String = 3,

        Pointer = 4
    }
}
