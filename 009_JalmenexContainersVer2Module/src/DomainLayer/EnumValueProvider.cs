/*
 * Looks up enumeration strings from one shared list of string lines, where each pointer locates a
 * value as a line offset plus a value offset. It also converts a value text back into such a
 * pointer. A helper extension turns a TypeConverter failure into a default value for a few
 * exception kinds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.ContainersVer2Module.Properties;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.DomainLayer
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
            // Only global pointers are accepted here; any other kind throws before the index is
            // computed.
            if (!enumPointer.IsGlobalPointer())
                throw new InvalidOperationException();
            if (enumPointer != EnumValuePointer.Empty)
            {
                // The absolute position is the line offset plus the value offset, so
                // FirstLineIndex 4 and ValueIndex 2 read entry 6; a position past the end returns
                // null instead of throwing.
                return _strings.ElementAtOrDefault(enumPointer.ValueIndex + enumPointer.FirstLineIndex);
            }
            return null;
        }

        public IEnumerable<string> GetStringRange(EnumValuePointer @from, EnumValuePointer to)
        {
            if (@from == EnumValuePointer.Empty || @from == EnumValuePointer.Empty)
                throw new InvalidOperationException();
            // Both bounds are inclusive: TotalIndex 3 to 5 yields entries 3, 4 and 5, with null
            // for any position beyond the list.
            return Enumerable.Range(@from.TotalIndex, to.TotalIndex - @from.TotalIndex + 1).Select(item => _strings.ElementAtOrDefault(item));
        }

        public EnumValuePointer GetEnumValuePointer(string value, int firstLineIndex, int count)
        {
            if (firstLineIndex < 0)
                throw new InvalidOperationException();
            // The search window is clipped to the end of the list: with 10 strings, firstLineIndex
            // 4 and count 20, only entries 4 to 9 are searched.
            var index = _strings.IndexOf(value, firstLineIndex, Math.Min(count, _strings.Count - firstLineIndex));
            if (index < 0)
                return EnumValuePointer.Empty;
            if (index < firstLineIndex)
                throw new InvalidOperationException(Resources.InvalidStringPosition);
            // The pointer stores the match relative to the start line, so a match at 7 with
            // firstLineIndex 4 becomes ValueIndex 3 and FirstLineIndex 4.
            return new EnumValuePointer(index - firstLineIndex, firstLineIndex);
        }
    }

    static class ExtensionMethods
    {
        /// <summary>
        /// Returns defaultValue when the failure at the root of the exception chain is an overflow,
        /// a null argument or an unsupported conversion.
        /// </summary>
        public static object ConvertFromStringOrDefault(this TypeConverter converter, string valueAsString, object defaultValue)
        {
            try
            {
                return converter.ConvertFrom(valueAsString);
            }
            catch (Exception e)
            {
                // GetBaseException unwraps inner exceptions, so a converter that wraps an
                // OverflowException in another exception still yields the default.
                var baseException = e.GetBaseException();
                if (baseException is OverflowException || baseException is ArgumentNullException ||
                    baseException is NotSupportedException)
                {
                    return defaultValue;
                }
                // A plain rethrow keeps the original stack trace for every other failure, such as
                // a format error.
                throw;
            }
        }
    }
}
