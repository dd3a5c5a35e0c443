/*
 * Byte-backed enums for font size and for horizontal and vertical alignment, plus LimitedStretch.
 * ConvertersManager writes each of the first three as one byte holding its numeric value, so c is
 * written as 24 and VerticalAlignment.Bottom as 3.
 */
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Enums
{
    public enum Ft8xxFontSize : byte
	{
		[Description("13")]
		a = 13,

		[Description("24")]
		c = 24,

		[Description("32")]
		d = 32
	}

    /// <summary>
    /// Members start at 1, so the default value 0 matches no named member.
    /// </summary>
    public enum HorizontalAlignment : byte
    {
        [LocalizableDescription("LeftHorizontalAlignment")]
        Left = 1,

        [LocalizableDescription("CenterHorizontalAlignment")]
        Center = 2,

        [LocalizableDescription("RightHorizontalAlignment")]
        Right = 3
    }

    public enum VerticalAlignment : byte
    {
        [LocalizableDescription("TopVerticalAlignment")]
        Top = 1,

        [LocalizableDescription("CenterVerticalAlignment")]
        Center = 2,

        [LocalizableDescription("BottomVerticalAlignment")]
        Bottom = 3
    }

    /// <summary>
    /// Stretching parameters.
    /// </summary>
    public enum LimitedStretch
    {
        [LocalizableDescription("StretchCenter")]
        None = 0,   //Without stretching.
        
        [LocalizableDescription("StretchFill")]
        Uniform = 2 //Stretching with saving proportions.
    }
}
