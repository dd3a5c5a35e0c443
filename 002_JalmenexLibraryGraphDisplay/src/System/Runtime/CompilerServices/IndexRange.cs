// Index and Range for C# ranges (text[..^2]) on net48, which lacks them.
namespace System
{
    /// <summary>
    /// The compiler finds these types by name in the System namespace.
    /// </summary>
    internal readonly struct Index
    {
        private readonly int _value;

        public Index(int value, bool fromEnd = false)
        {
            if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
            // From-end is stored as the bitwise complement, so a negative value marks it: ^0 is
            // stored as -1, ^2 as -3.
            _value = fromEnd ? ~value : value;
        }

        public static Index Start => new Index(0);
        public static Index End => new Index(0, true);
        public int Value => _value < 0 ? ~_value : _value;
        public bool IsFromEnd => _value < 0;

        /// <summary>
        /// No check against length. Example: ^2 on length 10 gives 8.
        /// </summary>
        public int GetOffset(int length) => IsFromEnd ? length - Value : Value;

        public static implicit operator Index(int value) => new Index(value);
    }

    internal readonly struct Range
    {
        public Range(Index start, Index end)
        {
            Start = start;
            End = end;
        }

        public Index Start { get; }
        public Index End { get; }

        public static Range StartAt(Index start) => new Range(start, Index.End);
        public static Range EndAt(Index end) => new Range(Index.Start, end);
        public static Range All => new Range(Index.Start, Index.End);

        public (int Offset, int Length) GetOffsetAndLength(int length)
        {
            int start = Start.GetOffset(length);
            // Example: text[..^2] on length 10 gives (0, 8). An end before the start gives a
            // negative length here.
            return (start, End.GetOffset(length) - start);
        }
    }
}
