/*
 * Toggle button thickness choices from 1 to 5; each value equals the number in its Description
 * text.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum ToggleButtonThickness
    {
        [Description("1")]
        Thickness1 = 1,

        [Description("2")]
        Thickness2 = 2,

        [Description("3")]
        Thickness3 = 3,

        [Description("4")]
        Thickness4 = 4,

        [Description("5")]
        Thickness5 = 5
    }
}
