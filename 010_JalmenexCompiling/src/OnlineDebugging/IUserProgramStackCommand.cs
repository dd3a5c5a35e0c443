/*
 * Command tied to a pin shape and a next instruction number.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    public interface IUserProgramStackCommand : IUserProgramCommand
    {
        long NextInstructionNumber { get; }

        IOnlineDebugPinShape PinShape { get; }
    }
}
