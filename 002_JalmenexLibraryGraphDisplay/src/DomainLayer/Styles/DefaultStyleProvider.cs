/*
 * Builds the default set of control styles: eighteen ControlStyle objects, one per model name,
 * each holding named, typed default values. CreateControlStyles calls every private factory, and
 * each factory constructs fresh objects, so every call returns an independent set.
 * VisualizationStyle.AsDefault and AsSystem copy that set into their own array, and
 * UpdateControlStyle can only replace an entry whose ControlType matches one already present (the
 * first match if duplicated), so a control type left out here cannot be added to a style through
 * that method. No property passes isApplied, so every default property is created with IsApplied
 * true.
 */
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Provides control styles with default parameter values.
/// </summary>
public sealed class DefaultStyleProvider : IStyleProvider
{
    /// <summary>
    /// Creates a list of default control styles.
    /// </summary>
    /// <returns>Set of created default control styles.</returns>
    public IReadOnlyCollection<ControlStyle> CreateControlStyles()
        =>
        [
            CreateLabelStyle(), 
            CreateIndicationStyle(), 
            CreateBarStyle(), 
            CreateDynamicTextStyle(), 
            CreateFloatIntegerEditorStyle(), 
            CreateTimeStyle(), 
            CreateIpStyle(), 
            CreateLineStyle(), 
            CreatePolygonStyle(), 
            CreateEllipseStyle(), 
            CreateButtonStyle(), 
            CreateTumblerStyle(), 
            CreateToggleButtonsStyle(), 
            CreateImageStyle(), 
            CreateMenuStyle(), 
            CreateParametersListStyle(), 
            CreateRealTimeGraphStyle(),
            CreateSpeedometerStyle()
        ];

    /// <summary>
    /// Bar defaults: the fill Color 0xFF4CAF50 splits in the 0xAARRGGBB layout into alpha 0xFF, red
    /// 0x4C, green 0xAF and blue 0x50. The background is shown, and the numeric value starts hidden
    /// through ValueVisibility false. Enum values go through StyleEnumProperty.Create&lt;T&gt;,
    /// which records typeof(T) as EnumType, so the enum type takes part in property equality.
    /// </summary>
    private static ControlStyle CreateBarStyle()
        => new("BarModel", 
               new StyleColorProperty("Color", 0xFF4CAF50),
               new StyleBooleanProperty("IsBackgroundVisible", true),
               new StyleColorProperty("BackgroundColor", 0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness", 
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor", 
                                      0xFF000000),
               new StyleBooleanProperty("ValueVisibility", 
                                        false),
               StyleEnumProperty.Create("FontSize", 
                                        DefaultFontsSizes.Size16));

    /// <summary>
    /// Button defaults keep separate true and false variants for the line colour, the fill (Color
    /// and ColorFalse) and the text colour. Each pair starts with equal values, so both states look
    /// alike until one side is edited. CornerRadius is stored as a StyleLongProperty with value 0,
    /// not as an enum, so any long value can be set later.
    /// </summary>
    private static ControlStyle CreateButtonStyle()
        => new("ButtonModel",
               StyleEnumProperty.Create("ShapeThickness",
                                        ShapeThickness.Thickness1),
               new StyleLongProperty("CornerRadius",
                                     0),
               new StyleColorProperty("LineColorTrue",
                                      0xFF000000),
               new StyleColorProperty("LineColorFalse",
                                      0xFF000000),
               new StyleColorProperty("Color",
                                      0xFFC0C0C0),
               new StyleColorProperty("ColorFalse",
                                      0xFFC0C0C0),
               StyleEnumProperty.Create("HorizontalAlignment",
                                        HorizontalAlignment.Center),
               StyleEnumProperty.Create("VerticalAlignment",
                                        VerticalAlignment.Center),
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("TextTrueForegroundColor",
                                        0xFF000000),
               new StyleColorProperty("TextFalseForegroundColor",
                                        0xFF000000));

    /// <summary>
    /// Dynamic text defaults: black 0xFF000000 foreground, visible background in 0xFFF2F2F2, and a
    /// Thickness1 border. The property names here (Foreground, BackgroundColor, BorderThickness)
    /// match those used by most other text-like styles in this provider.
    /// </summary>
    private static ControlStyle CreateDynamicTextStyle()
        => new("DynamicTextModel",
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                      0xFF000000),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        true),
               new StyleColorProperty("BackgroundColor",
                                      0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                      0xFF000000));

    /// <summary>
    /// Ellipse defaults start with IsFilled false. For a control whose IsFilled property is false,
    /// FillAlphaRule masks Color and ColorFalse with 0xFFFFFF. For example, 0xFF00FF00 becomes
    /// 0x0000FF00, so the alpha byte is zero. The outline colour is named BorderColor here, while
    /// the polygon style uses LineColor for the same role. Property values are looked up by name,
    /// so the two names are not interchangeable.
    /// </summary>
    private static ControlStyle CreateEllipseStyle()
        => new("EllipseModel",
               StyleEnumProperty.Create("ShapeThickness",
                                        ShapeThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                      0xFF000000),
               new StyleBooleanProperty("IsFilled",
                                        false),
               new StyleColorProperty("Color",
                                      0xFF00FF00),
               new StyleColorProperty("ColorFalse",
                                      0xFF888888));

    /// <summary>
    /// Float/integer editor defaults: a visible 0xFFF2F2F2 background with a Thickness1 black
    /// border, font size Size16, and centred horizontal alignment. It has no vertical alignment
    /// entry, unlike the button style.
    /// </summary>
    private static ControlStyle CreateFloatIntegerEditorStyle()
        => new("FloatIntegerEditorModel",
               new StyleBooleanProperty("IsBackgroundVisible",
                                        true),
               new StyleColorProperty("BackgroundColor",
                                      0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                      0xFF000000),
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                      0xFF000000),
               StyleEnumProperty.Create("HorizontalAlignment",
                                        HorizontalAlignment.Center));

    /// <summary>
    /// Image defaults hold only border settings. BorderThickness starts at Thickness0, but
    /// BorderColor is still supplied, so a thickness change later has a colour to pair with.
    /// </summary>
    private static ControlStyle CreateImageStyle()
        => new("ImageModel",
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness0),
               new StyleColorProperty("BorderColor", 
                                      0xFF000000));

    /// <summary>
    /// Indication defaults use Color 0xFF4CAF50, the same value as the bar fill, for the true state
    /// and 0xFF888888 for ColorFalse. The false value splits into alpha 0xFF and equal red, green
    /// and blue channels of 0x88. The border starts at Thickness0.
    /// </summary>
    private static ControlStyle CreateIndicationStyle()
        => new("IndicationModel",
               new StyleColorProperty("Color",
                                      0xFF4CAF50),
               new StyleColorProperty("ColorFalse",
                                      0xFF888888),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness0),
               new StyleColorProperty("BorderColor",
                                      0xFF000000));

    /// <summary>
    /// IP field defaults use the same text and frame values as the time style (font, foreground,
    /// centred alignment, visible background, Thickness1 border) but have no DateTimeStyle entry.
    /// </summary>
    private static ControlStyle CreateIpStyle()
        => new("IpModel",
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                      0xFF000000),
               StyleEnumProperty.Create("HorizontalAlignment",
                                        HorizontalAlignment.Center),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        true),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                        0xFF000000));

    /// <summary>
    /// Label defaults hide the background (IsBackgroundVisible false) yet still define
    /// BackgroundColor 0xFFF2F2F2, so turning the background on has a ready value. The border also
    /// starts at Thickness0.
    /// </summary>
    private static ControlStyle CreateLabelStyle()
        => new("LabelModel",
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               StyleEnumProperty.Create("HorizontalAlignment",
                                        HorizontalAlignment.Center),
               new StyleColorProperty("Foreground",
                                      0xFF000000),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        false),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness0),
               new StyleColorProperty("BorderColor",
                                        0xFF000000));

    /// <summary>
    /// Line defaults hold only a LineThickness value and a colour. LineThickness.Thickness1 belongs
    /// to a different enum from ShapeThickness.Thickness1, and because EnumType is part of
    /// StyleEnumProperty equality, the two never compare equal even if they share a name.
    /// </summary>
    private static ControlStyle CreateLineStyle()
        => new("LineModel",
               StyleEnumProperty.Create("LineThickness",
                                        LineThickness.Thickness1),
               new StyleColorProperty("Color", 
                                        0xFF000000));

    /// <summary>
    /// Menu defaults add FocusColor 0xFFC0C0C0 next to the usual text and frame values. The
    /// background starts hidden while the Thickness1 border stays on.
    /// </summary>
    private static ControlStyle CreateMenuStyle()
        => new("MenuModel",
               StyleEnumProperty.Create("FontSize",     
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                        0xFF000000),
               new StyleColorProperty("FocusColor",
                                        0xFFC0C0C0),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        false),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                        0xFF000000));

    /// <summary>
    /// Parameter list defaults set FocusColor to 0xFFF2F2F2, the same value as BackgroundColor.
    /// They also add a separate border thickness and colour for the edited cell, named
    /// EditedCellBorderThickness and EditedCellBorderColor, which start at Thickness1 and black.
    /// </summary>
    private static ControlStyle CreateParametersListStyle()
        => new("ParametersListModel",
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                        0xFF000000),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        false),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                        0xFF000000),
               new StyleColorProperty("FocusColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("EditedCellBorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("EditedCellBorderColor",
                                        0xFF000000));

    /// <summary>
    /// Polygon defaults mirror the ellipse: IsFilled false, fill 0xFF00FF00 and ColorFalse
    /// 0xFF888888. With IsFilled false, FillAlphaRule turns 0xFF888888 into 0x00888888. The outline
    /// colour property is named LineColor rather than BorderColor.
    /// </summary>
    private static ControlStyle CreatePolygonStyle()
        => new("PolygonModel",
               StyleEnumProperty.Create("ShapeThickness",
                                        ShapeThickness.Thickness1),
               new StyleColorProperty("LineColor",
                                      0xFF000000),
               new StyleBooleanProperty("IsFilled",
                                        false),
               new StyleColorProperty("Color",
                                      0xFF00FF00),
               new StyleColorProperty("ColorFalse",
                                      0xFF888888));

    /// <summary>
    /// Real-time graph defaults show the grid (GridVisibility true) in 0xFFB5B5B5, with alpha 0xFF
    /// and each colour channel at 0xB5. The background starts hidden and the border starts at
    /// Thickness0.
    /// </summary>
    private static ControlStyle CreateRealTimeGraphStyle()
        => new("RealTimeGraphModel",
               new StyleBooleanProperty("GridVisibility",
                                        true),
               new StyleColorProperty("GridColor",
                                        0xFFB5B5B5),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        false),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness0),
               new StyleColorProperty("BorderColor",
                                        0xFF000000));

    /// <summary>
    /// Speedometer defaults are the largest set. The background colour is 0xFFFFFFFF rather than
    /// the 0xFFF2F2F2 used elsewhere, and it has its own thickness enums for shape, segment, needle
    /// and tick. Three range colours are given: CriticalRangeColor 0xFFFF0000, WarningRangeColor
    /// 0xFFFF7F00 and DefaultRangeColor 0xFF00FF00. MajorTicksLength 20, MajorTicksCount 11 and
    /// AdditionalTicksCount 4 are stored as StyleLongProperty values.
    /// </summary>
    private static ControlStyle CreateSpeedometerStyle()
        => new("SpeedometerModel",
            new StyleBooleanProperty("IsBackgroundVisible",
                false),
            new StyleColorProperty("BackgroundColor",
                0xFFFFFFFF),
            StyleEnumProperty.Create("ShapeThickness",
                SpeedometerShapeThickness.Thickness1),
            new StyleColorProperty("BorderColor",
                0xFF000000),
            StyleEnumProperty.Create("SpeedometerSegmentThickness",
                SpeedometerSegmentThickness.Thickness5),
            StyleEnumProperty.Create("NeedleThickness",
                NeedleThickness.Thickness3),
            new StyleColorProperty("NeedleColor",
                0xFF000000),
            new StyleColorProperty("CriticalRangeColor",
                0xFFFF0000),
            new StyleColorProperty("WarningRangeColor",
                0xFFFF7F00),
            new StyleColorProperty("DefaultRangeColor",
                0xFF00FF00),
            StyleEnumProperty.Create("SpeedometerTickThickness",
                SpeedometerTickThickness.Thickness1),
            new StyleLongProperty("MajorTicksLength",
                20),
            new StyleBooleanProperty("IsSegmentValuesVisible",
                true),
            StyleEnumProperty.Create("FontSize",
                DefaultFontsSizes.Size16),
            new StyleColorProperty("Foreground",
                0xFF000000),
            new StyleLongProperty("MajorTicksCount",
                11),
            new StyleLongProperty("AdditionalTicksCount",
                4));

    /// <summary>
    /// Time field defaults match the IP field and add a DateTimeStyle entry of type
    /// DateTimeExtendedStyle, starting at MonthYear. The property name DateTimeStyle differs from
    /// its enum type name; only the name string identifies the property.
    /// </summary>
    private static ControlStyle CreateTimeStyle()
        => new("TimeModel",
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                        0xFF000000),
               StyleEnumProperty.Create("HorizontalAlignment",
                                        HorizontalAlignment.Center),
               new StyleBooleanProperty("IsBackgroundVisible",
                                        true),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                        0xFF000000),
               StyleEnumProperty.Create("DateTimeStyle",
                                        DateTimeExtendedStyle.MonthYear));

    /// <summary>
    /// Toggle buttons defaults describe each button through ToggleButtonColor,
    /// ToggleButtonFillColor 0xFFFFFFFF, ToggleButtonMarkColor and ToggleButtonThickness. The cell
    /// size is given as two longs, CellHeight 20 and CellWidth 80. The background starts hidden
    /// while the border stays at Thickness1.
    /// </summary>
    private static ControlStyle CreateToggleButtonsStyle()
        => new("ToggleButtonsModel",
               new StyleBooleanProperty("IsBackgroundVisible",
                                        false),
               new StyleColorProperty("BackgroundColor",
                                        0xFFF2F2F2),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor",
                                        0xFF000000),
               new StyleColorProperty("ToggleButtonColor",
                                        0xFF000000),
               new StyleColorProperty("ToggleButtonFillColor",
                                        0xFFFFFFFF),
               StyleEnumProperty.Create("ToggleButtonThickness",
                                        ToggleButtonThickness.Thickness1),
               StyleEnumProperty.Create("FontSize",
                                        DefaultFontsSizes.Size16),
               new StyleColorProperty("Foreground",
                                        0xFF000000),
               new StyleColorProperty("ToggleButtonMarkColor",
                                        0xFF000000),
               new StyleLongProperty("CellHeight",
                                        20),
               new StyleLongProperty("CellWidth",
                                        80));

    /// <summary>
    /// Tumbler defaults set TumblerColorTrue and TumblerColorFalse to the same 0xFF2A8C79, so only
    /// Color 0xFFFFFFFF versus ColorFalse 0xFFC0C0C0 differ between the two states at first.
    /// </summary>
    private static ControlStyle CreateTumblerStyle()
        => new("TumblerModel",
               new StyleColorProperty("Color", 
                                        0xFFFFFFFF),
               new StyleColorProperty("ColorFalse",
                                        0xFFC0C0C0),
               StyleEnumProperty.Create("BorderThickness",
                                        BorderThickness.Thickness1),
               new StyleColorProperty("BorderColor", 
                                        0xFF000000),
               new StyleColorProperty("TumblerColorTrue",
                                        0xFF2A8C79),
               new StyleColorProperty("TumblerColorFalse",
                                        0xFF2A8C79));
}
