using System;
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.Structures
{
    /// <summary>
    /// Заголовок списка программ.
    /// </summary>
    class ProgramLinesHeader
    {
        /// <summary>
        /// Количество программ.
        /// </summary>
        public Byte programCount;

        /// <summary>
        /// Адрес таблицы адресов программ.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 programLines;

        /// <summary>
        /// Инициализирует объект <see cref="ProgramLinesHeader"/>.
        /// </summary>
        /// <param name="count">Количество программ.</param>
        public ProgramLinesHeader(Int32 count)
        {
            // The cast keeps only the low byte, so 256 programs would be written as 0; the count
            // must stay below 256.
            programCount = (Byte)count;
        }
    }

    /// <summary>
    /// Таблица адресов программ.
    /// </summary>
    class ProgramLinesAddresses
    {
        /// <summary>
        /// Адреса программ.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32[] addresses;

        /// <summary>
        /// Инициализирует объект <see cref="ProgramLinesAddresses"/>.
        /// </summary>
        /// <param name="count">Количество программ.</param>
        public ProgramLinesAddresses(Int32 count)
        {
            // There is one address slot per program; the builder fills them in once each
            // ProgramLine has been placed.
            addresses = new Int32[count];
        }
    }

    /// <summary>
    /// Описывает все программы вместе с заголовком и таблицей адресов.
    /// </summary>
    class ProgramLines
    {
        public ProgramLinesHeader header;
        public ProgramLinesAddresses addresses;
        public ProgramLine[] lines;

        /// <summary>
        /// Инициализирует объект <see cref="ProgramLines"/>.
        /// </summary>
        /// <param name="count">Количество программ.</param>
        public ProgramLines(Int32 count)
        {
            // The header, the address table and the lines are laid out in this field order, and
            // the header's pointer refers to the address table.
            header = new ProgramLinesHeader(count);
            addresses = new ProgramLinesAddresses(count);
            lines = new ProgramLine[count];
        }
    }

    /// <summary>
    /// Описывает одну программу в виде набора инструкций.
    /// </summary>
    class ProgramLine
    {
        /// <summary>
        /// Инструкции программы.
        /// </summary>
        [BingoField(BingoFieldType.Instruction)]
        public Int32[] instructions;

        /// <summary>
        /// Инициализирует объект <see cref="ProgramLine"/>.
        /// </summary>
        /// <param name="line">Инструкции программы.</param>
        public ProgramLine(ICollection<Int32> line)
        {
            // The collection is copied, so later changes to it do not affect the instructions that
            // get written.
            instructions = new Int32[line.Count];
            line.CopyTo(instructions, 0);
        }
    }
}
