/*
 * Hash check; ProgramItem matches it against its generator's project hash.
 */
namespace Jalmenex.Compiling
{
    using System.Runtime.CompilerServices;

    public interface IProgramVerification
    {
        bool CheckProgramByHash(uint hash);
    }
}
