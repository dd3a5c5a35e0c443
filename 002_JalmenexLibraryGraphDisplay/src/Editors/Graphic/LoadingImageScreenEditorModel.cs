/*
 * Holds the editor state of a loading-image screen: a title, a generated id, a list of controls
 * and the image model the screen shows. The constructor requires non-null dependencies. It then
 * sets the supplied image model's "Image" property to a fresh ImageData and stores that model as
 * LoadingImageModel. InitializeDefaultImage and UpdateDefaultImage both load "default.bmp" through
 * the load service, from the descriptor's package location or from a given temporary path, and
 * keep the resulting hash in DefaultLoadingImageHash for the view model to apply.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class LoadingImageScreenEditorModel : BaseScreenEditorModel, IGraphicScreen
{
    private const string DefaultImageName = "default.bmp";
    private readonly IVisualizationRoot _visualizationRoot;
    private readonly ObservableRangeCollection<IControl> _controls;
    private readonly IDisplayDescriptor _descriptor;
    private readonly ILoadImageFromFileService _loadImageFromFileService;

    public string FullName => _visualizationRoot.GetScreenNameById(Id);

    public string Title { get; set; }

    public IEnumerable<IElementProperty> Properties => [];

    public Guid Id { get; } = Guid.NewGuid();

    public VisualControlModel LoadingImageModel { get; private set; }

    public IEnumerable<IControl> ControlElements
    {
        get => _controls;
        set
        {
            _controls.Clear();
            // Only VisualControlModel items pass the filter, so any other IControl implementations
            // in the assigned sequence are dropped.
            _controls.AddRange(value.OfType<VisualControlModel>().ToArray());
            // The first element becomes LoadingImageModel, so assigning an empty sequence clears
            // the list but keeps the current LoadingImageModel.
            if (_controls.Any())
            {
                LoadingImageModel = _controls.FirstOrDefault() as VisualControlModel ?? throw new InvalidOperationException();
            }
        }
    }

    public LoadingImageScreenEditorModel(string title, IVisualizationRoot visualizationRoot, IDisplayDescriptor descriptor, VisualControlModel defaultImageModel, ILoadImageFromFileService loadImageFromFileService)
        : base(descriptor.Width, descriptor.Height)
    {
        _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        _descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        _loadImageFromFileService = loadImageFromFileService ?? throw new ArgumentNullException(nameof(loadImageFromFileService));
        Title = title ?? throw new ArgumentNullException(nameof(title));
        _controls = [];

        InitializeLoadingImageModel(defaultImageModel);
    }

    private void InitializeLoadingImageModel(VisualControlModel model)
    {
        // The incoming model's image is replaced with an empty ImageData, and the SetValue result
        // is discarded.
        _ = model.GetProperty("Image").SetValue(new ImageData(), true, true);

        LoadingImageModel = model;
    }

    /// <summary>
    /// Stays empty until one of the load methods succeeds. The view model copies it into the image
    /// property whenever it applies the default image.
    /// </summary>
    public string DefaultLoadingImageHash = string.Empty;

    /// <summary>
    /// Called when the device target changes. Unlike InitializeDefaultImage, a failed load throws
    /// InvalidOperationException and leaves the previous hash in place.
    /// </summary>
    public void UpdateDefaultImage(string binTemporaryPath)
    {
        var isSuccess = _loadImageFromFileService.LoadFromFile(binTemporaryPath, DefaultImageName);
        if (!isSuccess.IsSuccess)
        {
            throw new InvalidOperationException();
        }

        DefaultLoadingImageHash = isSuccess.Value.Hash;
    }

    /// <summary>
    /// A failed load is ignored, so the hash keeps its previous value, which is empty on a new
    /// instance.
    /// </summary>
    public void InitializeDefaultImage()
    {
        var isSuccess = _loadImageFromFileService.LoadFromFile(_descriptor.DevicePackageLocation, DefaultImageName);
        if (isSuccess.IsSuccess)
        {
            DefaultLoadingImageHash = isSuccess.Value.Hash;
        }
    }

    /// <summary>
    /// AddControl and ClearControls do not touch LoadingImageModel; only the ControlElements setter
    /// changes it.
    /// </summary>
    public void AddControl(IControl control) => _controls.Add(control);

    public void ClearControls() => _controls.Clear();
}
