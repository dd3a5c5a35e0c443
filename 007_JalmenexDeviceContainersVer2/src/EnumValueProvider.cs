/*
 * Converts between enum text values and positions in a flat list of strings copied at
 * construction, using pointers that split a position into a block's first line and an offset
 * inside that block.
 */
using Jalmenex.DeviceContainersVer2.Properties;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.DeviceContainersVer2
{
    [Serializable]
    public sealed class EnumValueProvider : IEnumValueProvider
    {
        private readonly List<string> _strings;

        public EnumValueProvider(IEnumerable<string> strings)
        {
            _strings = strings.ToList();
        }

        public string GetString(EnumValuePointer enumPointer)
        {
            if (!enumPointer.IsGlobalPointer()) throw new InvalidOperationException();
            // Empty is matched by reference, which skips any overloaded ==; any other pointer
            // reads the list at first line plus offset, and a position past the end gives null.
            return (object)enumPointer == (object)EnumValuePointer.Empty ?
                null :
                _strings.ElementAtOrDefault(enumPointer.ValueIndex + enumPointer.FirstLineIndex);
        }

        public IEnumerable<string> GetStringRange(EnumValuePointer from, EnumValuePointer to)
        {
            if ((object)from == (object)EnumValuePointer.Empty) throw new InvalidOperationException();
            // Inclusive range over total positions: from 3 to 5 reads three items, and missing
            // entries come back null.
            return Enumerable.Range(from.TotalIndex, to.TotalIndex - from.TotalIndex + 1)
                .Select(item => _strings.ElementAtOrDefault(item));
        }

        public EnumValuePointer GetEnumValuePointer(string value, int firstLineIndex, int count)
        {
            if (firstLineIndex < 0) throw new InvalidOperationException();
            // The search window is cut at the list's end, so a count that runs past it still
            // works.
            int result = _strings.IndexOf(
                value,
                firstLineIndex,
                Math.Min(count, _strings.Count - firstLineIndex));
            if (result < 0)
                return EnumValuePointer.Empty;
            if (result < firstLineIndex)
                throw new InvalidOperationException(Resources.InvalidStringPosition);
            return new EnumValuePointer(result - firstLineIndex, firstLineIndex);
        }
    }
}
