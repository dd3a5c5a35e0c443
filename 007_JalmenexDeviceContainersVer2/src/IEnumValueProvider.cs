/*
 * Translates between enum text and EnumValuePointer: a pointer to its string, a substring given by
 * start and count to a pointer, and a range of pointers to strings.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2
{
    public interface IEnumValueProvider
    {
        string GetString(EnumValuePointer enumPointer);

        EnumValuePointer GetEnumValuePointer(string value, int startIndex, int count);

        IEnumerable<string> GetStringRange(EnumValuePointer from, EnumValuePointer to);
    }
}
