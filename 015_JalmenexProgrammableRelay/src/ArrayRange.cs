/*
 * Inclusive integer index range for one array dimension, compared by its start and end values.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class ArrayRange : ValueObject<ArrayRange>
    {
        public int StartIndex { get; }

        public int EndIndex { get; }
        
        public ArrayRange(int start, int end)
        {
            StartIndex = start;
            EndIndex = end;
        }
        
        public int GetLength()
        {
            // Bounds are inclusive, so 0..1 has length 2.
            return EndIndex - StartIndex + 1;
        }

        public IEnumerable<int> GetIndexes()
        {
            // Enumerable.Range throws ArgumentOutOfRangeException when EndIndex is less than
            // StartIndex - 1.
            return Enumerable.Range(StartIndex, EndIndex - StartIndex + 1);
        }
        
        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return StartIndex;
            yield return EndIndex;
        }

        public override string ToString()
        {
            return $"{StartIndex}..{EndIndex}";
        }
    }
}
