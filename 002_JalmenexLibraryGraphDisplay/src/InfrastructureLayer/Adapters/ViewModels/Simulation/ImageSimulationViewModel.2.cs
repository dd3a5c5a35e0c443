/*
 * Shows an image control during simulation. Its bitmap is found by a content hash and held in a
 * shared image manager. The constructor reads the configured border and loads the image data by
 * hash, and adds it to the manager only if that hash is not stored yet. It then takes the image
 * source from the manager. Focus swaps the border colour and thickness between the configured and
 * the theme values.
 */
using System.Windows.Media;
using DomainTemplates;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class ImageSimulationViewModel : ControlSimulationViewModel, ISelectableControl
{
    private bool _isFocused;

    public ImageSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        ISpecification<VisualControlModel> canBeSelectedSpecification,
        ImageBindingManager imageSourceManager,
        ILoadImageDataService loadImageDataService) : base(control, themeManager, simulationService)
    {
        BorderColorIfNotFocused = ColorsConverter.ToMediaColor(GetPropertyValue<long>("BorderColor"));
        BorderThicknessIfNotFocused = GetPropertyValue<int>("BorderThickness");
        // The configured border is the starting state; IsFocused switches to the theme values.
        BorderColor = BorderColorIfNotFocused;
        BorderThickness = BorderThicknessIfNotFocused;
        CanBeSelected = canBeSelectedSpecification.IsSatisfied(control);

        // An image without a hash is looked up under an empty string.
        string hash = GetPropertyValue<ImageData>("Image").ImageHash ?? string.Empty;
        // The data is loaded before the cache check, even when the manager already holds this
        // hash.
        Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.ImageData imageData = loadImageDataService.LoadImageDataByHash(hash);
        // Controls with the same hash share one stored image, so it is added only once.
        if (!imageSourceManager.ContainsImageByHash(hash))
        {
            imageSourceManager.AddImage(imageData.DataBytes, hash);
        }

        Image = imageSourceManager.GetImageByHash(hash);
    }

    private Color BorderColorIfNotFocused { get; }
    private Color BorderColorIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

    private int BorderThicknessIfNotFocused { get; }
    private int BorderThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;
    public ImageSource Image { get; }
    public bool CanBeSelected { get; init; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            // Setting the same value again changes nothing and raises no notification.
            if (_isFocused == value)
            {
                return;
            }

            _isFocused = value;
            BorderColor = _isFocused ? BorderColorIfFocused : BorderColorIfNotFocused;
            BorderThickness = _isFocused ? BorderThicknessIfFocused : BorderThicknessIfNotFocused;
            OnPropertyChanged(nameof(BorderThickness));
            OnPropertyChanged(nameof(BorderColor));
        }
    }

    public bool IsDefaultFocused => false;

    public IActionGroup GetActionGroup(string eventType)
    {
        // Looks up the action group stored under a property named after the event type.
        return Control.GetProperty<PropertyActionGroup>(eventType).ActionGroup;
    }
}
