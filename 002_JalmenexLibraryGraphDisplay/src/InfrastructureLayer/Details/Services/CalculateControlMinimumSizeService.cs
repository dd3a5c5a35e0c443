/*
 * Works out the smallest width and height a pasted control may take, based on its type name and
 * stored properties. GetMinimumSize passes the visual control to a switch on its type string. Each
 * branch reads integer or enum properties through helpers that turn missing values into zero or
 * the enum default. A branch then returns fixed sizes, or asks the text-height service for a
 * height given font size, border thickness and padding. Padding comes from the padding service or
 * from rules specific to each type, and image controls return a ratio pair instead of fixed sizes.
 */
using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;

internal sealed class CalculateControlMinimumSizeService : ICalculateControlMinimumSizeService
{
    private const double DefaultMinimumSize = 20;
    
    private const double TableMinimumWidth = 30;

    /// <summary>
    /// The bar and toggle-button paddings below are derived from these three constants together
    /// with the control's own BorderThickness.
    /// </summary>
    private const int BarDefaultPadding = 3;

    private const int ToggleButtonsTextPadding = 1;

    private const int ToggleButtonsDefaultSelectedBorderThickness = 5;
    
    private readonly CalculateHeightForControlWithTextService _calculateTextHeightService;
    
    private readonly CalculatePaddingForControlService _calculatePaddingService;

    public CalculateControlMinimumSizeService(
        CalculateHeightForControlWithTextService calculateTextHeightService,
        CalculatePaddingForControlService calculatePaddingService)
    {
        _calculateTextHeightService = calculateTextHeightService 
                                     ?? throw new System.ArgumentNullException(nameof(calculateTextHeightService));

        _calculatePaddingService = calculatePaddingService 
                                   ?? throw new System.ArgumentNullException(nameof(calculatePaddingService));
    }

    public ControlMinimumSizeData GetMinimumSize(IPastedControlData control)
    {
        if (control == null)
            throw new System.ArgumentNullException(nameof(control));
        
        return GetVisualControlMinimumSize(control.VisualControl);
    }

    private ControlMinimumSizeData GetVisualControlMinimumSize(VisualControlModel visualControl)
    {
        // Type names are matched as exact strings, and any name not listed goes to
        // GetDefaultMinimumSize. Line controls may shrink to a height of 1.
        return visualControl.Type switch
        {
            "TumblerModel" => GetTumblerMinimumSize(visualControl),
            "ButtonModel" => GetButtonMinimumSize(visualControl),
            "ParametersListModel" => GetParametersListMinimumSize(visualControl),
            "IndicationModel" => new ControlMinimumSizeData(DefaultMinimumSize, DefaultMinimumSize),
            "LineModel" => new ControlMinimumSizeData(DefaultMinimumSize, 1.0),
            "DynamicTextModel" or "FloatIntegerEditorModel" or "TimeModel" or "IpModel" or "MenuModel" 
                => GetTextMinimumSize(visualControl, _calculatePaddingService.CalculatePadding(GetIntProperty(visualControl, "BorderThickness"))),
            "BarModel" => GetTextMinimumSize(visualControl, GetBarPadding(visualControl)),
            "ToggleButtonsModel" => GetTextMinimumSize(visualControl, GetToggleButtonsPadding(visualControl)),
            "ImageModel" => GetImageMinimumSize(visualControl),
            _ => GetDefaultMinimumSize(visualControl)
        };
    }

    private static Thickness GetBarPadding(VisualControlModel control)
    {
        var borderThickness = GetIntProperty(control, "BorderThickness");

        // Clamped at zero: a border of 1 gives padding 2 on every side, and a border of 3 or more
        // gives 0.
        return new Thickness(Math.Max(BarDefaultPadding - borderThickness, 0));
    }

    private static Thickness GetToggleButtonsPadding(VisualControlModel control)
    {
        var borderThickness = GetIntProperty(control, "BorderThickness");
        
        // Not clamped: a border of 2 gives 1 + (5 - 2) = 4, a border of 5 gives 1, and a border of
        // 7 gives -1.
        return new Thickness(ToggleButtonsTextPadding + (ToggleButtonsDefaultSelectedBorderThickness - borderThickness));
    }

    private ControlMinimumSizeData GetButtonMinimumSize(VisualControlModel control)
    {
        var fontSize = GetIntProperty(control, "FontSize");
        var shapeThickness = GetIntProperty(control, "ShapeThickness");
        var padding = _calculatePaddingService.CalculatePadding(shapeThickness);
        var buttonType = GetEnumProperty<ButtonType>(control, "ButtonType");
        var textHeight = _calculateTextHeightService.CalculateHeight(fontSize, shapeThickness, padding);
        // Circle buttons are square at the text height; every other button type gets width 20 with
        // the text height.
        var size = buttonType == ButtonType.Circle ? textHeight : DefaultMinimumSize;

        return new ControlMinimumSizeData(size, textHeight);
    }

    private ControlMinimumSizeData GetParametersListMinimumSize(VisualControlModel control)
    {
        var fontSize = GetIntProperty(control, "FontSize");
        var borderThickness = GetIntProperty(control, "EditedCellBorderThickness");
        var controlBorderThickness = GetIntProperty(control, "BorderThickness");
        var padding = new Thickness(2);
        // Adds fixed room, the control border on both sides, and the padding again. Example: with
        // a service height h and a control border of 1, the result is h + 4 + 2 + 2 + 2 = h + 10.
        var textHeight  = _calculateTextHeightService.CalculateHeight(fontSize, borderThickness, padding) + 4 
                                                                                                            + 2 * controlBorderThickness + padding.Top + padding.Bottom;

        return new ControlMinimumSizeData(TableMinimumWidth, textHeight);
    }

    private static ControlMinimumSizeData GetTumblerMinimumSize(VisualControlModel control)
    {
        var controlOrientation = GetEnumProperty<ControlOrientation>(control, "ControlOrientation");

        // Vertical gives 20 wide by 40 tall; any other value gives 40 by 20.
        return controlOrientation == ControlOrientation.Vertical
            ? new ControlMinimumSizeData(DefaultMinimumSize, 40) 
            : new ControlMinimumSizeData(40, DefaultMinimumSize);
    }
    
    private static ControlMinimumSizeData GetImageMinimumSize(VisualControlModel control)
    {
        // Throws with no message if the Image property is missing or is not image data.
        if (control.TryGetProperty("Image") is not PropertyImageData property)
            throw new InvalidOperationException();

        // The shorter side is normalised to 1. Example: 200 by 100 gives (2.0, 1.0), 100 by 200
        // gives (1.0, 2.0), and a square takes this second path and gives (1.0, 1.0).
        if (property.ImageData.ImageWidth > property.ImageData.ImageHeight)
        {
            var ratio = (double)property.ImageData.ImageWidth / property.ImageData.ImageHeight;
            
            return new ControlMinimumSizeData(ratio, 1.0);
        }
        
        var aspectRatio = (double)property.ImageData.ImageHeight / property.ImageData.ImageWidth;
        
        return new ControlMinimumSizeData(1.0, aspectRatio);
    }

    private ControlMinimumSizeData GetDefaultMinimumSize(VisualControlModel control)
    {
        // Only whether a FontSize property exists decides the case; its value is read later by
        // GetTextMinimumSize.
        return control.TryGetProperty("FontSize") == null
            ? new ControlMinimumSizeData(DefaultMinimumSize, DefaultMinimumSize)
            : GetTextMinimumSize(control, new Thickness(2));
    }

    private ControlMinimumSizeData GetTextMinimumSize(VisualControlModel control, Thickness padding)
    {
        var fontSize = GetIntProperty(control, "FontSize");
        var borderThickness = GetIntProperty(control, "BorderThickness");
        var textHeight = _calculateTextHeightService.CalculateHeight(fontSize, borderThickness, padding);

        return new ControlMinimumSizeData(DefaultMinimumSize, textHeight);
    }

    private static int GetIntProperty(VisualControlModel control, string propertyName)
    {
        // A missing property or a null value becomes 0, so the sizing formulas above treat absent
        // font sizes and borders as zero.
        return Convert.ToInt32(control.TryGetProperty(propertyName)?.Value ?? 0);
    }

    private static TEnum GetEnumProperty<TEnum>(VisualControlModel control, string propertyName) where TEnum : struct, System.Enum
    {
        var obj = control.TryGetProperty(propertyName)?.Value;

        // The stored value must already be a boxed TEnum. A plain integer is not converted and
        // yields default(TEnum).
        return obj is TEnum ? (TEnum)obj : default;
    }
}
