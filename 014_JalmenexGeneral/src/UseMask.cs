/*
 * Combinable bits for second through month; None is zero.
 */
using System;

namespace Jalmenex.General
{
    [Flags]
    public enum UseMask
    {
        None = 0,
        Second = 1,
        Minute = 2,
        Hour = 4,
        Day = 8,
        Month = 16,
    }
}
