/*
 * Lists the date and time formats that can be picked, from month and year down to minutes and
 * seconds, each tagged with a localization key for its display name.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using LocalizationStrings = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.Enums;

public enum DateTimeStyle
{
    [LocalizableDescription(nameof(LocalizationStrings.DateTimeFormatMonthYear))]
    MonthYear,
    [LocalizableDescription(nameof(LocalizationStrings.DateTimeFormatDayMonth))]
    DayMonth,
    [LocalizableDescription(nameof(LocalizationStrings.DateTimeFormatDayMonthYear))]
    DayMonthYear,
    [LocalizableDescription(nameof(LocalizationStrings.DateTimeFormatHourMinute))]
    HourMinute,
    [LocalizableDescription(nameof(LocalizationStrings.DateTimeFormatMinuteSecond))]
    MinuteSecond,
    [LocalizableDescription(nameof(LocalizationStrings.DateTimeFormatHourMinuteSecond))]
    HourMinuteSecond,
}
