/*
 * Major tick length choices for a speedometer from 0 to 6; each numeric value matches its
 * Description text, so 0 is a selectable length.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum SpeedometerMajorTickLength
    {
        [Description("0")]
        Length0 = 0,

        [Description("1")]
        Length1 = 1,

        [Description("2")]
        Length2 = 2,

        [Description("3")]
        Length3 = 3,

        [Description("4")]
        Length4 = 4,

        [Description("5")]
        Length5 = 5,

        [Description("6")]
        Length6 = 6
    }
}
