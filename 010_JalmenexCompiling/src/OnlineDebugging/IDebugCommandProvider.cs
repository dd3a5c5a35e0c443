/*
 * Creates a stack-reading or single-writing debug command for a pin shape at a given next
 * instruction number.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    public interface IDebugCommandProvider
    {
        IUserProgramCommand GetStackReadingCommandByPinShape(IOnlineDebugPinShape pinShape, long nextInstructionNumber);
        IUserProgramCommand GetSingleWritingCommandByPinShape(IOnlineDebugPinShape pinShape, long nextInstructionNumber);
    }
}
