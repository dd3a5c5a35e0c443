using System;
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.Structures
{
    class OutputsUsageMap
    {
        internal OutputsUsageMap(List<OutputsUsedArea> areas)
        {
            // The areas are copied in list order, and the 1-byte count prefix allows at most 255
            // of them.
            usedAreas = new OutputsUsedArea[areas.Count];
            areas.CopyTo(usedAreas, 0);
        }

        /// <summary>
        /// Хранит резервированные области выходов.
        /// </summary>
        [BingoArray(LengthSizeOf = 1)]
        public OutputsUsedArea[] usedAreas;
    }

    /// <summary>
    /// Описывает резервированную область.
    /// </summary>
    class OutputsUsedArea
    {
        /// <summary>
        /// Инициализирует объект <see cref="OutputsUsedArea"/>.
        /// </summary>
        /// <param name="offset">Смещение.</param>
        /// <param name="size">Размер.</param>
        internal OutputsUsedArea(Int32 offset, Int32 size)
        {
            // Offset and size are truncated to one byte each, so values of 256 or more wrap
            // around, for example 300 becomes 44.
            this.offset = (Byte)offset;
            this.size = (Byte)size;
        }

        public Byte offset;
        public Byte size;
    }
}
