/*
 * Maps serialization discriminator values to the enum types they stand for, in both directions,
 * through one static table of pairs. GetDiscriminator looks up by the enum type's full name and
 * GetType looks up by discriminator. Both scan the table in order and return the first match. Both
 * throw InvalidOperationException when nothing matches.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;

internal static class EnumTypeTranslator
{
    /// <summary>
    /// Each pair links one discriminator to one enum type. Both lookups scan this array linearly,
    /// so a repeated type or discriminator would resolve to its earlier entry. Any enum missing
    /// from this table makes both lookups throw.
    /// </summary>
    private static readonly (EnumTypeDiscriminator DiscriminatorValue, Type EnumTypeValue)[] EnumTypes =
    {
        (EnumTypeDiscriminator.VariableType, typeof(VariableType)),
        (EnumTypeDiscriminator.ActionType, typeof(ActionType)),
        (EnumTypeDiscriminator.AxisType, typeof(AxisType)),
        (EnumTypeDiscriminator.FormatterType, typeof(FormatterType)),
        (EnumTypeDiscriminator.ParameterDisplayFormat, typeof(ParameterDisplayFormat)),
        (EnumTypeDiscriminator.DefaultFontsSizes, typeof(DefaultFontsSizes)),
        (EnumTypeDiscriminator.DefaultFixPointPositions, typeof(DefaultFixPointPositions)),
        (EnumTypeDiscriminator.DateTimeStyle, typeof(DateTimeStyle)),
        (EnumTypeDiscriminator.DateTimeExtendedStyle, typeof(DateTimeExtendedStyle)),
        (EnumTypeDiscriminator.BasicControlColorStyles, typeof(BasicControlColorStyles)),
        (EnumTypeDiscriminator.VerticalAlignment, typeof(VerticalAlignment)),
        (EnumTypeDiscriminator.TrendThickness, typeof(TrendThickness)),
        (EnumTypeDiscriminator.ToggleButtonThickness, typeof(ToggleButtonThickness)),
        (EnumTypeDiscriminator.ToggleButtonsType, typeof(ToggleButtonsType)),
        (EnumTypeDiscriminator.ShapeThickness, typeof(ShapeThickness)),
        (EnumTypeDiscriminator.PolygonType, typeof(PolygonType)),
        (EnumTypeDiscriminator.LoadingImageType, typeof(LoadingImageType)),
        (EnumTypeDiscriminator.LineType, typeof(LineType)),
        (EnumTypeDiscriminator.LineThickness, typeof(LineThickness)),
        (EnumTypeDiscriminator.HorizontalAlignment, typeof(HorizontalAlignment)),
        (EnumTypeDiscriminator.FocusBorderThickness, typeof(FocusBorderThickness)),
        (EnumTypeDiscriminator.EllipseType, typeof(EllipseType)),
        (EnumTypeDiscriminator.ControlOrientation, typeof(ControlOrientation)),
        (EnumTypeDiscriminator.ButtonType, typeof(ButtonType)),
        (EnumTypeDiscriminator.Button, typeof(Button)),
        (EnumTypeDiscriminator.BorderThickness, typeof(BorderThickness)),
        (EnumTypeDiscriminator.AxisThickness, typeof(AxisThickness)),
        (EnumTypeDiscriminator.SpeedometerTemplate, typeof(SpeedometerTemplate)),
        (EnumTypeDiscriminator.SpeedometerShapeThickness, typeof(SpeedometerShapeThickness)),
        (EnumTypeDiscriminator.SpeedometerSegmentThickness, typeof(SpeedometerSegmentThickness)),
        (EnumTypeDiscriminator.NeedleThickness, typeof(NeedleThickness)),
        (EnumTypeDiscriminator.SpeedometerTickThickness, typeof(SpeedometerTickThickness))
    };

    /// <summary>
    /// Returns the discriminator paired with the enum type whose full name equals the given text.
    /// </summary>
    public static EnumTypeDiscriminator GetDiscriminator(string enumType)
    {
        foreach (var item in EnumTypes)
        {
            // Matching is ordinal on Type.FullName, so the input must be the namespace-qualified
            // name with exact case; a short name without its namespace does not match.
            if (string.Equals(item.EnumTypeValue.FullName, enumType, StringComparison.Ordinal))
            {
                return item.DiscriminatorValue;
            }
        }

        // A null or unlisted name reaches this throw; no default discriminator is returned.
        throw new InvalidOperationException("Unsupported enum type: " + enumType);
    }

    /// <summary>
    /// The inverse of GetDiscriminator: returns the enum type paired with the discriminator and
    /// throws for any value not in the table.
    /// </summary>
    public static Type GetType(EnumTypeDiscriminator discriminator)
    {
        foreach (var (discriminatorValue, enumTypeValue) in EnumTypes)
        {
            if (discriminatorValue == discriminator)
            {
                return enumTypeValue;
            }
        }

        throw new InvalidOperationException($"Unsupported enum discriminator: {discriminator}");
    }
}
