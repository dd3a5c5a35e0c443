/*
 * Stack command that reads a known number of bytes and hands them to its element shape.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    using System.Collections.Generic;

    public interface IUserProgramReadStackCommand : IUserProgramStackCommand, IUserProgramCommand
    {
        int DataSize { get; }

        void SetElementShapeValue(IEnumerable<byte> value);
    }
}
