namespace Jalmenex.LibraryGraphDisplay.Enums;

/// <summary>
/// The layouts of <see cref="DateTimeStyle"/> in the same order, plus the full date and time.
/// </summary>
public enum DateTimeExtendedStyle
{
    MonthYear,
    DayMonth,
    DayMonthYear,
    HourMinute,
    MinuteSecond,
    HourMinuteSecond,
    DayMonthYearHourMinuteSecond
}
