/*
 * One entry of a sync table: a container number, an offset in the output area, an offset in the
 * input area and a size. The values are checked in the constructor and cannot change afterwards.
 */
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;

    /// <summary>
    /// Признак обмена одной области
    /// </summary>
    [Serializable]
    public sealed class SyncTableArea
    {
        private int numberContainer;
        private int outOffset;
        private int inOffset;
        private int in_size;

        public int NumberContainer { get { return numberContainer; } }

        public int OutOffset { get { return outOffset; } }

        public int InOffset { get { return inOffset; } }

        public int InSize { get { return in_size; } }

        public SyncTableArea(int numberContainer, int outOffset, int inOffset, int in_size)
        {
            // Both offsets and the size must be zero or more, and each failure throws
            // ArgumentException. The container number is not checked.
            if (outOffset < 0)
                throw new ArgumentException(Resources.OffsetInOutputAreaCanNotNegative);
            if (inOffset < 0)
                throw new ArgumentException(Resources.OffsetInInputAreaCanNotNegative);
            if (in_size < 0)
                throw new ArgumentException(Resources.SizeCanNotNegative);

            this.numberContainer = numberContainer;
            this.outOffset = outOffset;
            this.inOffset = inOffset;
            this.in_size = in_size;
        }

        /// <summary>
        /// Two areas are equal when all four values match, so (2, 16, 4, 2) equals any other area
        /// built with the same numbers. A null or an object of another type compares unequal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            SyncTableArea area = obj as SyncTableArea;
            if (area == null)
                return false;

            return area.inOffset == inOffset
                && area.outOffset == outOffset
                && area.in_size == in_size
                && area.numberContainer == numberContainer;
        }
    }
}
