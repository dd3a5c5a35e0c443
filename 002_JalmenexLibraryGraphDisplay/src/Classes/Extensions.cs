/*
 * Extension helpers used across the display library: selecting variable-bound properties from
 * screens or controls, small sequence helpers, mapping enums to resource strings, colours and .NET
 * date/time format strings, classifying display facades, comparing variable types, enumerating
 * enum flags, and stripping Unicode format characters.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Facades;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal static class Extensions
    {
        /// <summary>
        /// Flattens the interactive elements of every screen and delegates to the controls
        /// overload.
        /// </summary>
        public static IEnumerable<(IVariableProperty property, bool)> SelectPropertiesWithVariables(this IEnumerable<IScreenTreeNodeModel> screens)
            => screens.SelectMany(m => m.ScreenModel.InteractiveElements).SelectPropertiesWithVariables();

        /// <summary>
        /// Pairs each IVariableProperty with a flag that is true when the control sets
        /// IsSetsVariableBindingToReadonly or the property's IsReadWriteBinding is false.
        /// Properties of other types are skipped.
        /// </summary>
        public static IEnumerable<(IVariableProperty property, bool)> SelectPropertiesWithVariables(this IEnumerable<IControl> controls)
            => controls
                .Select(c => (c.Properties.OfType<IVariableProperty>(), c.IsSetsVariableBindingToReadonly))
                .SelectMany(pair => pair.Item1.Select(p => (p, pair.Item2 || !p.IsReadWriteBinding)));

        public static IEnumerable<T> ToEnumerable<T>(this T obj) =>
            Enumerable.Repeat(obj, 1);

        /// <summary>
        /// Runs the action over the whole sequence immediately and returns the same object. A lazy
        /// source is enumerated again if the result is enumerated.
        /// </summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> obj, Action<T> action)
        {
            foreach (var item in obj)
            {
                action(item);
            }
            return obj;
        }

        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> obj)
            => obj.Where(o => o is not null);

        public static string ToUserString(this ActionType at) => at switch
        {
            ActionType.InvokeTransition => Resources.ScreenTransition,
            ActionType.SetIndicatedValueToOpposite => Resources.InvertValue,
            ActionType.ActivatePositive => Resources.SetToTrue,
            ActionType.ActivateNegative => Resources.SetToFalse,
            ActionType.KeepPositiveWhileKeyIsPressed => Resources.KeepTrueWhenActive,
            _ => throw new ArgumentException(at.ToString()),
        };

        /// <summary>
        /// Green maps to a fixed RGB value rather than to Colors.Green.
        /// </summary>
        public static Color ToColor(this BasicControlColorStyles color) => color switch
        {
            BasicControlColorStyles.Red => Colors.Red,
            BasicControlColorStyles.Green => Color.FromRgb(0x39, 0xB5, 0x4A),
            BasicControlColorStyles.Blue => Colors.Blue,
            _ => throw new ArgumentException(color.ToString()),
        };

        /// <summary>
        /// HH is the 24-hour clock. Any other style throws NotImplementedException.
        /// </summary>
        public static string ToDateTimeFormat(this DateTimeExtendedStyle style) => style switch
        {
            DateTimeExtendedStyle.MonthYear => @"MM.yyyy",
            DateTimeExtendedStyle.DayMonth => @"dd.MM",
            DateTimeExtendedStyle.DayMonthYear => @"dd.MM.yyyy",
            DateTimeExtendedStyle.HourMinute => @"HH:mm",
            DateTimeExtendedStyle.MinuteSecond => @"mm:ss",
            DateTimeExtendedStyle.HourMinuteSecond => @"HH:mm:ss",
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => @"dd.MM.yyyy HH:mm:ss",
            _ => throw new NotImplementedException(style.ToString())
        };

        /// <summary>
        /// Returns only the date part of a style; time-only styles give an empty string.
        /// ToTimeFormat below mirrors this for the time part.
        /// </summary>
        public static string ToDateFormat(this DateTimeExtendedStyle style) => style switch
        {
            DateTimeExtendedStyle.MonthYear => @"MM.yyyy",
            DateTimeExtendedStyle.DayMonth => @"dd.MM",
            DateTimeExtendedStyle.DayMonthYear => @"dd.MM.yyyy",
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => @"dd.MM.yyyy",
            _ => string.Empty
        };
        public static string ToTimeFormat(this DateTimeExtendedStyle style) => style switch
        {
            DateTimeExtendedStyle.HourMinute => @"HH:mm",
            DateTimeExtendedStyle.MinuteSecond => @"mm:ss",
            DateTimeExtendedStyle.HourMinuteSecond => @"HH:mm:ss",
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => @"HH:mm:ss",
            _ => string.Empty
        };

        /// <summary>
        /// Chosen by the facade's concrete type; any other type throws NotSupportedException naming
        /// that type.
        /// </summary>
        public static DisplayTypes DisplayType(this IDisplayFacade displayFacade) => displayFacade switch
        {
            ScreenDisplayFacade _ => DisplayTypes.Graphic,
            SlotDisplayFacade _ => DisplayTypes.Slot,
            _ => throw new NotSupportedException(displayFacade.GetType().FullName)
        };

        /// <summary>
        /// Bool and Bit count as interchangeable in either order; all other types must match
        /// exactly.
        /// </summary>
        public static bool IsCompatible(this VariableType first, VariableType second)
            => first == second || ((first == VariableType.Bool || first == VariableType.Bit) &&
                                   (second == VariableType.Bool || second == VariableType.Bit));

        /// <summary>
        /// HasFlag is true when every bit of e is set in input. The result therefore always
        /// includes a zero-valued member and any composite member fully covered.
        /// </summary>
        public static IEnumerable<T> GetFlags<T>(this T input) where T : Enum
            => Enum.GetValues(typeof(T)).Cast<T>().Where(e => input.HasFlag(e));

        /// <summary>
        /// Returns only single-bit members that are set. Enum.GetValues lists values in ascending
        /// order, so flag only ever doubles up to the next power of two. For None=0, A=1, B=2,
        /// AB=3, C=4 and input A|C: 0 and AB=3 never equal flag, B is not set, so the result is A,
        /// C.
        /// </summary>
        public static IEnumerable<T> GetUniqueFlags<T>(this T flags) where T : Enum
        {
            ulong flag = 1;
            foreach (var value in Enum.GetValues(flags.GetType()).Cast<T>())
            {
                var bits = Convert.ToUInt64(value);
                while (flag < bits)
                {
                    flag <<= 1;
                }

                if (flag == bits && flags.HasFlag(value))
                {
                    yield return value;
                }
            }
        }

        public static string RemoveHiddenSymbols(this string input)
        {
            if (!input.Any(c => char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.Format))
            {
                return input;
            }
            return new string(input.Where(c => char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.Format).ToArray());
        }

    }
}
