/*
 * Enumerates target processor architectures, with None as the zero default.
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum ArchitectureId
    {
        None = 0,

        ARM = 1,

        ATMega = 2,

        PIC18 = 3
    }
}
