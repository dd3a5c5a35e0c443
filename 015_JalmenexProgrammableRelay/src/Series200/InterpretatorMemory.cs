/*
 * Interpreter memory descriptor with five fixed slots held in two parallel arrays. One array holds
 * addresses laid out as pointers, the other holds 16-bit sizes. Index 0 is input, 1 output, 2
 * temporary, 3 retain and 4 constant. Unset slots keep address and size 0, and each setter
 * overwrites only its own slot.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;

    [Serializable]
    public sealed class InterpretatorMemory
    {
        [BingoField(BingoFieldType.Pointer)]
        private readonly int[] pi_areas;
        /// <summary>
        /// Sizes are 16-bit, so one area can describe at most 65535.
        /// </summary>
        private readonly UInt16[] size_area;

        internal InterpretatorMemory()
        {
            pi_areas = new int[5];
            size_area = new UInt16[5];
        }

        internal void SetInputArea(int address, UInt16 size)
        {
            pi_areas[0] = address;
            size_area[0] = size;
        }

        internal void SetOutputArea(int address, UInt16 size)
        {
            pi_areas[1] = address;
            size_area[1] = size;
        }

        internal void SetTemporaryArea(int address, UInt16 size)
        {
            pi_areas[2] = address;
            size_area[2] = size;
        }

        internal void SetRetainArea(int address, UInt16 size)
        {
            pi_areas[3] = address;
            size_area[3] = size;
        }

        internal void SetConstantArea(int address, UInt16 size)
        {
            pi_areas[4] = address;
            size_area[4] = size;
        }
    }
}
