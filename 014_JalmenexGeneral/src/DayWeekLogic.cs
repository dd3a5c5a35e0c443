/*
 * Weekdays as combinable flags; Monday is 2, so value 1 names no day.
 */
using System;
using System.ComponentModel;

namespace Jalmenex.General
{
    [Flags]
    public enum DayWeekLogic
    {
        /// <summary>
        /// Hidden from property grids.
        /// </summary>
        [Browsable(false)]
        None = 0,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        Sunday = 128,
    }
}
