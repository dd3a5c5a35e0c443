/*
 * Severity passed with an element reported to ICompiler.AddElementWithError.
 */
namespace Jalmenex.Compiling
{
    using System.Runtime.CompilerServices;

    public enum ClassError
    {
        Critical,
        Low
    }
}
