/*
 * Array pin shape: id, stack offset from top, logical-to-relative index mapping, and element
 * values set from raw bytes.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    using System;

    public interface IOnlineDebugArrayPinShape : IOnlineDebugPinShape
    {
        Guid ShapeId { get; }

        int StackByteOffsetFromTop { get; }

        long NextInstructionNumber { get; }

        int GetRelativeElementIndex(int logicalIndex);

        void SetElementsValues(byte[] arrayElementsValues, int startElementIndex, int elementsCount);
    }
}
