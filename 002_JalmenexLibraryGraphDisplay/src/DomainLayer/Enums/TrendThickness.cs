using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum TrendThickness
    {
        /// <summary>
        /// Numbering starts at 1. 0 is not a defined thickness, yet default(TrendThickness) is 0.
        /// </summary>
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
