/*
 * Numbers the enum types whose values are serialized, so a stored item can record which enum it
 * belongs to as an integer. Because stored data holds these numbers, renumbering an entry would
 * change what existing data means on load.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization
{
    /// <summary>
    /// Serialized EnumTypeItem Descriminator (Do not remove or modify existent values)
    /// </summary>
    internal enum EnumTypeDiscriminator
    {
        /// <summary>
        /// Zero is the default value C# gives an uninitialized enum field, so None keeps zero from
        /// naming a real enum type.
        /// </summary>
        None = 0,

        VariableType = 1,

        ActionType = 2,

        AxisType = 3,

        FormatterType = 4,

        ParameterDisplayFormat = 5,

        DefaultFontsSizes = 6,

        DefaultFixPointPositions = 7,

        DateTimeStyle = 8,

        DateTimeExtendedStyle = 9,

        BasicControlColorStyles = 10,

        VerticalAlignment = 11,

        TrendThickness = 12,

        ToggleButtonThickness = 13,

        ToggleButtonsType = 14,

        ShapeThickness = 15,

        PolygonType = 16,

        LoadingImageType = 17,

        LineType = 18,

        LineThickness = 19,

        HorizontalAlignment = 20,

        FocusBorderThickness = 21,

        EllipseType = 22,

        ControlOrientation = 23,

        ButtonType = 24,

        Button = 25,

        BorderThickness = 26,

        AxisThickness = 27,

        SpeedometerTemplate = 28,

        SpeedometerShapeThickness = 29,

        SpeedometerSegmentThickness = 30,

        NeedleThickness = 31,

        SpeedometerTickThickness = 32,

        /// <summary>
        /// New entries go after the highest value, 33 here, and leave every existing number
        /// unchanged.
        /// </summary>
        InidicationType = 33,
    }
}
