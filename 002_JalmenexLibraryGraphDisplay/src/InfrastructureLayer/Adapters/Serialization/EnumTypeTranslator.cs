/*
 * Translates between enum types and the EnumTypeDiscriminator values that stand for them, using
 * one fixed table of discriminator and type pairs. GetDiscriminator searches the table by the
 * type's full name, and GetType searches it by discriminator. Both directions use the same table,
 * so a type found by one method maps back to itself through the other. Input that the table lacks
 * throws InvalidOperationException instead of returning a default.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;

/// <summary>
/// Преобразователь типов перечислений.
/// </summary>
internal static class EnumTypeTranslator
{
    /// <summary>
    /// Типы записей перечислений.
    /// </summary>
    private static readonly (EnumTypeDiscriminator Discriminator, Type Type)[] EnumTypes =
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
        (EnumTypeDiscriminator.SpeedometerTickThickness, typeof(SpeedometerTickThickness)),
        (EnumTypeDiscriminator.InidicationType, typeof(IndicatorType))
    };

    /// <summary>
    /// Получает дескриптор типа записи перечисления.
    /// </summary>
    /// <param name="enumType">Тип записи перечисления.</param>
    /// <returns>Дескриптор типа записи перечисления.</returns>
    /// <exception cref="InvalidOperationException">Если тип записи перечисления не поддерживается.</exception>
    public static EnumTypeDiscriminator GetDiscriminator(string enumType)
    {
        // A linear scan of the table in declaration order; the first matching entry is returned,
        // so a new pair only needs one added line.
        foreach (var value in EnumTypes)
        {
            // This matches Type.FullName, which includes the namespace, and the comparison is
            // ordinal and case-sensitive. A short name such as "AxisType" without its namespace
            // finds no entry.
            if (string.Equals(value.Type.FullName, enumType, StringComparison.Ordinal))
                return value.Discriminator;
        }

        // Reached when no entry matches, which includes a null or empty enumType because
        // string.Equals then returns false for every entry.
        throw new InvalidOperationException("Unsupported enum type: " + enumType);
    }    

    /// <summary>
    /// Получает тип записи перечисления по дескриптору.
    /// </summary>
    /// <param name="discriminator">Дескриптор типа записи перечисления.</param>
    /// <returns>Тип записи перечисления.</returns>
    /// <exception cref="InvalidOperationException">Если дескриптор типа записи перечисления не поддерживается.</exception>
    public static Type GetType(EnumTypeDiscriminator discriminator)
    {
        foreach (var value in EnumTypes)
        {
            // A discriminator outside the table falls through to the throw below, for example an
            // integer cast from stored data that names no entry.
            if (value.Discriminator == discriminator)
                return value.Type;
        }

        // When the value has no named member, the interpolated enum prints as its number, so the
        // message still shows what was read.
        throw new InvalidOperationException($"Unsupported enum discriminator: {discriminator}");
    }
}
