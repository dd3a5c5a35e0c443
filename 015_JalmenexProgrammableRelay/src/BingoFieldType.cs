/*
 * Enumerates bingo field kinds, with None as the zero default.
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum BingoFieldType
    {
        None = 0,

        Pointer = 1,

        Instruction = 2
    }
}
