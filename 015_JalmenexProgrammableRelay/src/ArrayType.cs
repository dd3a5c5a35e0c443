/*
 * Value-type description of a possibly multidimensional array: an element type plus one ArrayRange
 * per dimension, equal when the element type and all ranges match in order. It maps a
 * per-dimension index tuple to a flat position and enumerates every tuple in that same order, with
 * the last dimension varying fastest.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class ArrayType : ValueObject<ArrayType>
    {
        public VariableType ElementType { get; }

        public IReadOnlyList<ArrayRange> Ranges { get; }
        
        public ArrayType(
            VariableType elementType,
            IReadOnlyList<ArrayRange> ranges)
        {
            ElementType = elementType;
            Ranges = ranges;
        }

        /// <summary>
        /// Заполняет структуру по умолчанию.
        /// </summary>
        public static ArrayType AsDefault()
        {
            // One Boolean dimension 0..1, so GetLength gives 2.
            return new ArrayType(VariableType.Boolean, new [] { new ArrayRange(0, 1) });
        }

        public int GetLength()
        {
            var lengths = Ranges.Select(range => range.GetLength());
            
            // Product of the dimension lengths; Aggregate without a seed throws
            // InvalidOperationException if Ranges is empty.
            return lengths.Aggregate((length1, length2) => length1 * length2);
        }

        public string GetRangesAsString()
        {
            var ranges = Ranges.Select(range => range.ToString());
            return "[" + string.Join(", ", ranges) + "]";
        }

        public int GetRationedElementIndex(IReadOnlyList<int> elementIndexes)
        {
            var ratedElementIndex = 0;
            var dimensionSizesMultiplier = 1;
            
            for (var i = elementIndexes.Count - 1; i >= 0; i--)
            {
                // Row-major: e.g. ranges 1..3 and 0..4 with indexes (2, 3): the last dimension
                // adds 3 and the multiplier becomes 5, then the first adds (2-1)*5, giving 8.
                var elementIndex = elementIndexes[i] - Ranges[i].StartIndex;
                ratedElementIndex += elementIndex * dimensionSizesMultiplier; 
                
                dimensionSizesMultiplier *= Ranges[i].GetLength();
            }

            return ratedElementIndex;
        }
        
        public IEnumerable<IEnumerable<int>> GetAllIndexCombinations()
        {
            IEnumerable<IEnumerable<int>> Recurse(int rangeIndex)
            {
                if (rangeIndex == Ranges.Count)
                {
                    // One empty tuple at the end, so the enclosing dimension can prefix each of
                    // its indexes to it.
                    return new [] { Enumerable.Empty<int>() };
                }

                var range = Ranges[rangeIndex].GetIndexes();
                var restIndexes = Recurse(rangeIndex + 1);

                // Pairs every index of this dimension with every tail, e.g. 0..1 and 0..1 give
                // (0,0), (0,1), (1,0), (1,1).
                return range.SelectMany(
                    elementIndex => restIndexes,
                    (elementIndex, rest) => new[] { elementIndex}.Concat(rest)); 
            }

            return Recurse(0);
        }
        
        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return ElementType;

            foreach (var range in Ranges)
            {
                yield return range;
            }
        }
    }
}
