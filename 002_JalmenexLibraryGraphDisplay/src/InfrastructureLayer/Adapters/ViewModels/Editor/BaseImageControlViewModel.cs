/*
 * Keeps an image control's width and height locked to the loaded image's width-to-height ratio.
 * Each side is capped by the screen space left from the control's position and by the image's
 * original size. It also keeps one center point in step with position and size. Setting a new
 * image goes through ImageDataProperty, then FillImageProperties, which loads the image data by
 * hash, caches an ImageSource and clamps the size. Each size adjuster detaches the matching
 * ValueChanged handler while it writes, so its own write does not start another round of handlers.
 * Oversize-attempt messages are queued and reported as one warning dialog on a later size event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public abstract class BaseImageControlViewModel : VisualControlViewModel, IProportionalResizeControl
{
    /// <summary>
    /// Tolerance for IsValueNew: sizes within 0.001 of the stored value count as equal, so
    /// recomputing an unchanged size writes nothing.
    /// </summary>
    private const double ControlSizeDelta = 0.001;
    protected readonly IRemoveImageService RemoveImageService;
    protected readonly BasePropertyElement CoordinateXProperty;
    protected readonly BasePropertyElement CoordinateYProperty;
    protected readonly BasePropertyElement WidthProperty;
    protected readonly BasePropertyElement HeightProperty;
    protected readonly PropertyImageData ImageDataProperty;
    protected readonly BasePropertyElement ImageScaleProperty;
    /// <summary>
    /// After every UpdateCenterCoordinatesProperty call this holds exactly one point: the center
    /// computed from position and size.
    /// </summary>
    private protected readonly PropertyPointsCoordinates CenterPointProperty;
    protected readonly ImageBindingManager ImageSourceManager;
    private readonly Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images.ILoadImageDataService _loadImageDataService;
    private readonly IDialogMessageService _showMessageBoxService;
    private readonly Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images.ILoadImageFromFileService _loadImageFromFileService;
    private readonly Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images.ILoadDefaultImageService _loadDefaultImageService;
    private readonly ICalculateControlCenterService _calculateControlCenterService;
    /// <summary>
    /// Filled by the messenger handler and emptied by ShowOversizeWarningIfNeeded, so any number of
    /// attempts produce one dialog.
    /// </summary>
    private readonly List<ImageOversizeAttemptMessage> _oversizeAttemptMessages;

    protected BaseImageControlViewModel(VisualControlModel model,
        IReadOnlyThemeManager themeManager,
        IRemoveImageService removeImageService,
        ImageBindingManager imageSourceManager,
        Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images.ILoadImageDataService loadImageDataService,
        IDialogMessageService showMessageBoxService,
        Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images.ILoadImageFromFileService loadImageFromFileService,
        Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images.ILoadDefaultImageService loadDefaultImageService,
        ICalculateControlCenterService calculateControlCenterService)
        : base(model, themeManager)
    {
        RemoveImageService = removeImageService;
        ImageSourceManager = imageSourceManager;
        _loadImageDataService = loadImageDataService;
        _showMessageBoxService = showMessageBoxService;
        _loadImageFromFileService = loadImageFromFileService;
        _loadDefaultImageService = loadDefaultImageService;
        _calculateControlCenterService = calculateControlCenterService;

        // These lookups are by name, so each string must match a property name that the model
        // defines.
        CoordinateXProperty = GetProperty("CoordinateX");
        CoordinateYProperty = GetProperty("CoordinateY");
        WidthProperty = GetProperty("Width");
        HeightProperty = GetProperty("Height");
        ImageDataProperty = model.GetProperty<PropertyImageData>("Image");
        ImageScaleProperty = model.GetProperty("Scale");
        CenterPointProperty = model.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");
        // Every handler attached here is detached again in OnDeactivated.
        CoordinateXProperty.ValueChanged += OnCoordinatesValueChanged;
        CoordinateYProperty.ValueChanged += OnCoordinatesValueChanged;
        WidthProperty.ValueChanged += OnWidthValueChanged;
        WidthProperty.ValueChanging += OnWidthValueChanging;
        HeightProperty.ValueChanged += OnHeightValueChanged;
        HeightProperty.ValueChanging += OnHeightValueChanging;
        _oversizeAttemptMessages = new List<ImageOversizeAttemptMessage>();
        // The static lambda receives the registered instance as r, so the handler captures
        // nothing.
        Messenger.Register<BaseImageControlViewModel, ImageOversizeAttemptMessage>(this,
            static (r, m) => r.OnOversizeImageAttempt(m));
        // The scale and center point properties are computed here rather than edited by hand, so
        // they are collapsed in the model's property list.
        CollapseInnerProperties(model);
    }

    public ImageSource? Image { get; set; }
    /// <summary>
    /// These read the current ImageData, so they change as soon as a new image is stored in
    /// ImageDataProperty.
    /// </summary>
    private int OriginalImageHeight => ImageDataProperty.ImageData.ImageHeight;
    private int OriginalImageWidth => ImageDataProperty.ImageData.ImageWidth;
    private double OriginalImageRatio => ImageDataProperty.ImageData.WidthToHeightRatio;

    /// <summary>
    /// A null hash is treated as the empty string. The bytes are added to the shared
    /// ImageSourceManager only when that hash is not cached yet, so controls showing the same image
    /// share one ImageSource.
    /// </summary>
    private void OnImageSelected()
    {
        var imageHash = ImageDataProperty.ImageData.ImageHash ?? string.Empty;
        var imageData = _loadImageDataService.LoadImageDataByHash(ImageDataProperty.ImageData.ImageHash ?? string.Empty);
        if (!ImageSourceManager.ContainsImageByHash(imageHash))
        {
            ImageSourceManager.AddImage(imageData.DataBytes, imageHash);
        }

        Image = ImageSourceManager.GetImageByHash(imageHash);
        OnPropertyChanged(nameof(Image));
        // Minimum sizes follow the aspect ratio with integer truncation. For 400x100, isHorizontal
        // is true, so MinWidth = 4 and MinHeight = 1. For 100x250, MinWidth = 1 and MinHeight =
        // (int)2.5 = 2. A square image gives 1 and 1.
        var isHorizontal = imageData.OriginalSize.Width > imageData.OriginalSize.Height;
        MinWidth = isHorizontal
            ? (int) (imageData.OriginalSize.Width / (double) imageData.OriginalSize.Height)
            : 1;
        MinHeight = isHorizontal
            ? 1
            : (int) (imageData.OriginalSize.Height / (double) imageData.OriginalSize.Width);
    }

    protected void OnImageDataChanged(object? sender, PropertyValueEventArgs e)
    {
        FillImageProperties();
        Messenger.Send(new ControlImageChangedMessage());
    }

    /// <summary>
    /// The center is recomputed from the base class's current width and height fields, and then
    /// listeners hear that this control's size changed.
    /// </summary>
    public override void UpdateModelSizes()
    {
        base.UpdateModelSizes();
        UpdateCenterCoordinatesProperty(_currentWidth, _currentHeight);
        Messenger.Send(new ImageSizeChangedMessage(Model.Id));
    }

    internal void SetDefaultImage()
    {
        // The default image is requested at the screen's size, truncated to int.
        var imageData = _loadDefaultImageService.LoadDefaultImage((int) VisualizationAdapter.ScreenWidth, (int) VisualizationAdapter.ScreenHeight);

        ImageDataProperty.SetValue(new ImageData
        {
            ImagePath = imageData.ImagePath,
            ImageHash = imageData.Hash,
            ImageWidth = imageData.OriginalSize.Width,
            ImageHeight = imageData.OriginalSize.Height
        }, true, false);
    }

    private void OnOversizeImageAttempt(ImageOversizeAttemptMessage message) =>
        _oversizeAttemptMessages.Add(message);

    private void OnCoordinatesValueChanged(object? sender, PropertyValueEventArgs e) =>
        UpdateCenterCoordinatesProperty(Width, Height);

    internal void FillImageProperties()
    {
        // The width clamp below compares against the original width of the newly stored image.
        var imageData = _loadImageDataService.LoadImageDataByHash(ImageDataProperty.ImageData.ImageHash ?? string.Empty);
        OnImageSelected();
        // Example: for an original image of 800x400 (ratio 2) and a current Width of 1000, the
        // width becomes 800 with OnWidthValueChanged detached, and the height becomes round(800 /
        // 2) = 400, unless the screen cap is smaller.
        if (Width > imageData.OriginalSize.Width)
        {
            WidthProperty.ValueChanged -= OnWidthValueChanged;
            WidthProperty.SetValue((ushort) imageData.OriginalSize.Width, true, false);
            WidthProperty.ValueChanged += OnWidthValueChanged;
            AdjustHeightBasedOnWidth((ushort) imageData.OriginalSize.Width);
        }

        // When the height already matches the width, IsValueNew turns this call into a no-op.
        AdjustHeightBasedOnWidth(Width);
        UpdateCenterCoordinatesProperty(Width, Height);
    }

    /// <summary>
    /// The warning check runs only when the proposed height equals the current one. In every other
    /// case the handler returns at once.
    /// </summary>
    private void OnHeightValueChanging(object? sender, ValueChangingEventArgs e)
    {
        if (!e.NewValue.Equals(HeightProperty.Value))
        {
            return;
        }

        ShowOversizeWarningIfNeeded();
    }

    private void OnWidthValueChanging(object? sender, ValueChangingEventArgs e)
    {
        if (!e.NewValue.Equals(WidthProperty.Value))
        {
            return;
        }

        ShowOversizeWarningIfNeeded();
    }

    /// <summary>
    /// The width is made to follow the new height. The center and size message are then updated,
    /// and any queued oversize attempts are reported.
    /// </summary>
    private void OnHeightValueChanged(object? sender, PropertyValueEventArgs e)
    {
        AdjustWidthBasedOnHeight(Height);
        OnImageSizeChanged();
        ShowOversizeWarningIfNeeded();
    }

    private void OnWidthValueChanged(object? sender, PropertyValueEventArgs e)
    {
        AdjustHeightBasedOnWidth(Width);
        OnImageSizeChanged();
        ShowOversizeWarningIfNeeded();
    }

    /// <summary>
    /// Each cap is the smaller of the screen space left after the control's coordinate and the
    /// original image size. Example: screen height 600, CoordinateY 450 and original height 300
    /// give min(150, 300) = 150.
    /// </summary>
    private ushort MaxResizeImageHeight => (ushort) System.Math.Min(VisualizationAdapter.ScreenHeight - CoordinateY, OriginalImageHeight);
    private ushort MaxResizeImageWidth => (ushort) System.Math.Min(VisualizationAdapter.ScreenWidth - CoordinateX, OriginalImageWidth);

    /// <summary>
    /// Height = round(width / ratio). Example: ratio 1.5 and width 300 give 200. If the cap is 150,
    /// the height becomes 150 and AdjustWidthBasedOnHeight(150) sets the width to round(150 * 1.5)
    /// = 225, so the pair keeps the ratio.
    /// </summary>
    private void AdjustHeightBasedOnWidth(double width)
    {
        var newHeight = (ushort) System.Math.Round(width / OriginalImageRatio);
        var currentValue = GetUshortValue(HeightProperty);
        if (!IsValueNew(currentValue, newHeight))
        {
            return;
        }

        if (newHeight > MaxResizeImageHeight)
        {
            newHeight = MaxResizeImageHeight;
            AdjustWidthBasedOnHeight(newHeight);
        }

        // The handler is detached so this write does not run OnHeightValueChanged, which would
        // adjust the width again.
        HeightProperty.ValueChanged -= OnHeightValueChanged;
        HeightProperty.SetValue(newHeight, true, false);
        HeightProperty.ValueChanged += OnHeightValueChanged;
    }

    private void AdjustWidthBasedOnHeight(double height)
    {
        // Mirror of AdjustHeightBasedOnWidth: width = round(height * ratio). When the cap is hit,
        // the height is recomputed from the capped width.
        var newWidth = (ushort) System.Math.Round(height * OriginalImageRatio);
        if (!IsValueNew(GetUshortValue(WidthProperty), newWidth))
        {
            return;
        }

        if (newWidth > MaxResizeImageWidth)
        {
            newWidth = MaxResizeImageWidth;
            AdjustHeightBasedOnWidth(newWidth);
        }

        WidthProperty.ValueChanged -= OnWidthValueChanged;
        WidthProperty.SetValue(newWidth, true, false);
        WidthProperty.ValueChanged += OnWidthValueChanged;
    }

    private static bool IsValueNew(double currentValue, double value) =>
        System.Math.Abs(currentValue - value) > ControlSizeDelta;

    /// <summary>
    /// Boxed long and int values are cast directly. Any other type goes through Convert.ToUInt16,
    /// which rounds fractional values and throws OverflowException outside 0..65535.
    /// </summary>
    private static ushort GetUshortValue(IElementProperty property) =>
        property.Value switch
        {
            long longValue => (ushort) longValue,
            int intValue => (ushort) intValue,
            _ => System.Convert.ToUInt16(property.Value)
        };

    private void ShowOversizeWarningIfNeeded()
    {
        if (!_oversizeAttemptMessages.Any())
        {
            return;
        }

        // The queue is cleared before the dialog opens, so one dialog stands for all queued
        // attempts. The text reports the image's original width and height.
        _oversizeAttemptMessages.Clear();
        _showMessageBoxService.Show(
            string.Format(Resources.ImageOversizeWarning, OriginalImageWidth, OriginalImageHeight),
            Resources.JalmenexLogicTitle,
            MessageBoxButton.OK,
            MessageBoxImage.Warning);
    }

    protected void SelectImageOnDoubleClick()
    {
        // If the dialog does not return success, the current image and sizes stay as they are.
        var result = _loadImageFromFileService.LoadFromDialog();
        if (!result.IsSuccess)
        {
            return;
        }

        ImageDataProperty.SetValue(new ImageData
        {
            ImagePath = result.Value.ImagePath,
            ImageHash = result.Value.Hash,
            ImageWidth = result.Value.OriginalSize.Width,
            ImageHeight = result.Value.OriginalSize.Height
        }, true, true);
    }

    private void OnImageSizeChanged()
    {
        UpdateCenterCoordinatesProperty(Width, Height);
        Messenger.Send(new ImageSizeChangedMessage(Model.Id));
    }

    private void UpdateCenterCoordinatesProperty(double width, double height)
    {
        // The point list is cleared and refilled rather than appended to, which keeps a single
        // center point.
        var point = _calculateControlCenterService.Calculate(CoordinateX, CoordinateY, width, height);
        CenterPointProperty.Points.Clear();
        CenterPointProperty.Points.Add(point);
    }

    private void CollapseInnerProperties(ControlModel model)
    {
        model.CollapseProperty(ImageScaleProperty);
        model.CollapseProperty(CenterPointProperty);
    }

    public double MinHeight { get; private set; }
    public double MinWidth { get; private set; }

    public void ResizeFigure(double x, double y, double width, double height)
    {
        // A zero width or height is ignored completely, including the new position.
        if (width == 0 || height == 0)
        {
            return;
        }

        CoordinateX = x;
        CoordinateY = y;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// The limits are the image's original pixel size. For 800x400, WidthToHeightRatio = 800 /
    /// 400.0 = 2.
    /// </summary>
    public uint MaxWidth => (uint) OriginalImageWidth;
    public uint MaxHeight => (uint) OriginalImageHeight;
    public double WidthToHeightRatio => MaxWidth / (double) MaxHeight;

    protected override void OnDeactivated()
    {
        // This model's cached images are released before the property handlers are detached.
        RemoveImageService.RemoveImage(Model.Id, ImageDataProperty.GetImageHashes());
        CoordinateYProperty.ValueChanged -= OnCoordinatesValueChanged;
        CoordinateXProperty.ValueChanged -= OnCoordinatesValueChanged;
        WidthProperty.ValueChanged -= OnWidthValueChanged;
        WidthProperty.ValueChanging -= OnWidthValueChanging;
        HeightProperty.ValueChanged -= OnHeightValueChanged;
        HeightProperty.ValueChanging -= OnHeightValueChanging;
        base.OnDeactivated();
    }
}
