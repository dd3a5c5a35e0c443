/*
 * Event data carrying an old and a new unsigned slot number. Both are set in the constructor and
 * cannot be changed afterwards.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class SwapSlotNumberEventArgs : EventArgs
    {
        private readonly uint _oldSlotNumber;
        private readonly uint _newSlotNumber;

        public uint NewSlotNumber
        {
            get { return _newSlotNumber; }
        }

        public uint OldSlotNumber
        {
            get { return _oldSlotNumber; }
        }

        public SwapSlotNumberEventArgs(uint oldSlotNumber, uint newSlotNumber)
        {
            _oldSlotNumber = oldSlotNumber;
            _newSlotNumber = newSlotNumber;
        }
    }
}
