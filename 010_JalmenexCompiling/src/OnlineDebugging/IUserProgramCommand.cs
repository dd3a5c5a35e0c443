/*
 * Debug command that packs itself into bytes and can be moved to its accepted state.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    using System.Collections.Generic;

    public interface IUserProgramCommand
    {
        IEnumerable<byte> Pack();
        void GoToAcceptedState();
    }
}
