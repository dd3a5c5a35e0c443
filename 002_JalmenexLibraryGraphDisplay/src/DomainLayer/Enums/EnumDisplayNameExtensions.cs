using System.ComponentModel;
using System.Reflection;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    /// <summary>
    /// The name a figure type gives its control: the member's localized description where it has
    /// one, else the member's name.
    /// </summary>
    internal static class EnumDisplayNameExtensions
    {
        public static string ToDisplayName(this Enum value) =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }
}
