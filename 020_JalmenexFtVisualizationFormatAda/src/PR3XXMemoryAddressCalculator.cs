/*
 * Lays variables out one after another from a start address, returning each variable's address and
 * moving a cursor past it with alignment. Unsigned takes one unit, Long takes two at an even
 * address, Float and BcdFloat take four at a multiple of four, and String takes none. The layout
 * depends on the order of calls, so Init resets the cursor before a new layout.
 */
using System;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    public class PR3XXMemoryAddressCalculator : IMemoryAddressCalculator
    {
        ushort _currAddress = 0;
        ushort _nextAddress = 0;
        public void Init(ushort startAddress = 0)
        {
            _currAddress = startAddress;
            _nextAddress = startAddress;
        }

        public ushort GetVariableOffset(IVariable variable)
        {
            // The end of the previous variable becomes this one's start before any padding is
            // added.
            _currAddress = _nextAddress;
            switch (variable.Type)
            {
                case VariableType.Unsigned:
                    _nextAddress++;
                    break;

                case VariableType.Long:
                    if ((_currAddress % 2) == 0)
                    {
                        _nextAddress += 2;
                    }
                    else
                    {
                        // Skips one unit of padding. Example: with the cursor at 1, the Long is
                        // placed at 2 and the next free address is 4.
                        _currAddress += 1;
                        _nextAddress += 3;
                    }
                    break;

                case VariableType.Float:
                case VariableType.BcdFloat:
                    ushort remaining = (ushort)(_currAddress % 4);
                    if (remaining == 0)
                    {
                        _nextAddress += 4;
                    }
                    else
                    {
                        // Example: with the cursor at 5, remaining is 1 and offset is 3, so the
                        // value is placed at 8 and the next free address is 12.
                        ushort offset = (ushort)(4 - remaining);
                        _currAddress += offset;
                        _nextAddress += (ushort)(offset + 4);
                    }
                    break;

                case VariableType.String:
                    // Returns the current address without reserving any space.
                    break;
            }

            return _currAddress;
        }
    }
}
