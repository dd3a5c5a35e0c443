/*
 * Runs the editor for a loading-image screen. The model's single LoadingImageModel is wrapped in
 * one view model, which is the only entry in VisualControls. The constructor applies the default
 * image when the model's image has no hash, publishes a property panel to the host, and subscribes
 * to model changes and to two messenger messages. A LoadingImageTypeChangedMessage switches
 * between two modes. A user image adds the control to the model and selects it for editing. The
 * default image clears the model's controls and reapplies the default hash. A
 * DeviceTargetChangedMessage reloads the default file from a new path and reapplies it only while
 * the type is DefaultImage.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.Messages;
using System.ComponentModel;
using System.Windows.Controls;

public class LoadingImageScreenEditorViewModel : VisualEditorViewModel
{
    private readonly LoadingImageScreenEditorModel _model;
    private readonly IReadOnlyThemeManager _themeManager;
    private readonly IHostVariableManager _hostVariableManager;
    private bool _isControlEditable;
    private readonly VisualControlViewModel _loadingImageViewModel;
    private BasePropertyGridViewModel _propertiesPanel;

    public bool IsControlEditable
    {
        get => _isControlEditable;
        set
        {
            _isControlEditable = value;
            OnPropertyChanged(nameof(IsControlEditable));
        }
    }

    public IReadOnlyTheme CurrentStyle => _themeManager.CurrentTheme;

    public System.Windows.Media.Color Background => CurrentStyle.ScreenBackgroundColor;

    private readonly ILoadImageFromFileService _loadImageFromFileService;

    public LoadingImageScreenEditorViewModel(LoadingImageScreenEditorModel model, IHost host, IHostProject hostProject, IReadOnlyThemeManager themeManager, IViewModelFactory viewModelFactory, IVisualizationRoot visualizationRoot, IHostVariableManager hostVariableManager, ILoadImageFromFileService loadImageFromFileService)
        : base(host, model.Id, hostProject, model)
    {
        _model = model ?? throw new ArgumentNullException(nameof(model));
        _themeManager = themeManager ?? throw new ArgumentNullException(nameof(themeManager));
        _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
        _loadImageFromFileService = loadImageFromFileService ?? throw new ArgumentNullException(nameof(loadImageFromFileService));
        // Editability and initial selection both depend on whether the model already holds
        // controls, the same condition OnLoadingImageTypeChanged creates for a user image.
        _isControlEditable = model.ControlElements.Any();
        _loadingImageViewModel = viewModelFactory.CreateViewModel(_model.LoadingImageModel, _model, visualizationRoot);
        InitializeDefaultImage();
        VisualControls = new ObservableRangeCollection<VisualControlViewModel> { _loadingImageViewModel };
        SelectedVisualControls = model.ControlElements.Any()
            ? new ObservableRangeCollection<VisualControlViewModel>(VisualControls)
            : new ObservableRangeCollection<VisualControlViewModel>();

        _propertiesPanel = CreatePropertiesPanel();

        // Hands the panel to the host as the selected element, keyed by this screen's id.
        _host.ElementSelected(_propertiesPanel.Id, _propertiesPanel.Title, _propertiesPanel, _model.Id);
        _propertiesPanel.PropertyChanged += OnControlPropertyChanged;
        _model.PropertyChanged += OnModelPropertyChanged;

        ControlsManipulationCompletedCommand = new RelayCommand(UpdateSelectedControls);

        // The static lambdas receive the recipient as r, so neither registration captures this.
        Messenger.Register<LoadingImageScreenEditorViewModel, LoadingImageTypeChangedMessage>(
            recipient: this,
            static (r, m) => r.OnLoadingImageTypeChanged(m));

        Messenger.Register<LoadingImageScreenEditorViewModel, DeviceTargetChangedMessage>(
            recipient: this,
            static (r, m) => r.OnDeviceTargetChanged(m));
    }

    private void OnDeviceTargetChanged(DeviceTargetChangedMessage message)
    {
        // UpdateDefaultImage throws if the file cannot be loaded, and in that case the image
        // property below is never reached.
        _model.UpdateDefaultImage(message.BinTemporaryPath);

        var loadingImageTypeProperty = _model.LoadingImageModel.GetProperty("LoadingImageType").Value;
        // A user-chosen image is kept; only the default type picks up the new hash.
        if (loadingImageTypeProperty is LoadingImageType t && t == LoadingImageType.DefaultImage)
        {
            LoadDefaultImage();
        }
    }

    /// <summary>
    /// Width and Height are copied from the model and raised again so that bindings on this view
    /// model refresh.
    /// </summary>
    private void OnModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(LoadingImageScreenEditorModel.Width):
                Width = _model.Width;
                OnPropertyChanged(nameof(Width));
                break;

            case nameof(LoadingImageScreenEditorModel.Height):
                Height = _model.Height;
                OnPropertyChanged(nameof(Height));
                break;
        }
    }

    /// <summary>
    /// Each read creates a new view whose DataContext is this view model.
    /// </summary>
    public override ContentControl View =>
        new LoadingImageEditorView
        {
            DataContext = this
        };

    /// <summary>
    /// The selection is cleared first, then the panel is rebuilt for LoadingImageModel.
    /// </summary>
    public override void ResetPropertyPanel()
    {
        if (SelectedVisualControls.Any())
        {
            SelectedVisualControls.Clear();
        }

        UpdatePropertiesPanel();
    }

    private void InitializeDefaultImage()
    {
        _model.InitializeDefaultImage();

        // An ImageData with a null hash gets the default image. A property value that is not
        // ImageData throws InvalidOperationException.
        if ((_model.LoadingImageModel.GetProperty("Image").Value as ImageData ?? throw new InvalidOperationException()).ImageHash is null)
        {
            LoadDefaultImage();
        }
    }

    private void LoadDefaultImage()
    {
        // The default image is sized to the whole screen, so a 320x240 screen gets a 320x240 image
        // carrying DefaultLoadingImageHash, which is empty if no default file was loaded.
        _ = _model.LoadingImageModel.GetProperty("Image").SetValue(new ImageData
        {
            ImageHash = _model.DefaultLoadingImageHash,
            ImageWidth = _model.Width,
            ImageHeight = _model.Height
        }, true, false);

        _ = Messenger.Send(new InitializeLoadingImageMessage());

        //Force call OnPropertyChange to ensure that width property is updated
        _ = _model.LoadingImageModel.GetProperty("Width").SetValue(_model.Width, true, false);
    }

    /// <summary>
    /// The property grid is built for LoadingImageModel and wrapped in a decorator that also
    /// receives the project and the image load service.
    /// </summary>
    private BasePropertyGridViewModel CreatePropertiesPanel()
    {
        var viewModel = PropertyGridViewModelFactory.CreateViewModel(_model.LoadingImageModel, _host, _screenHistoryManager, _hostVariableManager, true);

        return new VisualPropertyGridViewModelDecorator(viewModel, _model.LoadingImageModel, _hostProject, _loadImageFromFileService);
    }

    private void UpdatePropertiesPanel()
    {
        // The handler is detached before Dispose so the old panel no longer calls into this view
        // model. The new panel is then subscribed and announced to the host.
        _propertiesPanel.PropertyChanged -= OnControlPropertyChanged;
        _propertiesPanel.Dispose();

        _propertiesPanel = CreatePropertiesPanel();

        _propertiesPanel.PropertyChanged += OnControlPropertyChanged;
        _host.ElementSelected(_propertiesPanel.Id, _propertiesPanel.Title, _propertiesPanel, _model.Id);
    }

    private void OnControlPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Selection dimensions are recomputed only while something is selected.
        if (SelectedVisualControls.Any())
        {
            SelectionDimension = SelectedVisualControls.GetDimensions();
        }
    }

    private void OnLoadingImageTypeChanged(LoadingImageTypeChangedMessage message)
    {
        if (message.NewValue == LoadingImageType.UserImage)
        {
            // Adding the model makes ControlElements non-empty, which is the condition the
            // constructor uses for editability and selection.
            _model.AddControl(_loadingImageViewModel.Model);
            SelectedVisualControls.Add(_loadingImageViewModel);

            IsControlEditable = true;
        }
        else
        {
            // In default mode the model holds no controls and the view cannot be edited. The panel
            // is then rebuilt for either type.
            _model.ClearControls();
            LoadDefaultImage();
            IsControlEditable = false;
            _host.NotifyOnVisualizationChanges(true);
        }

        UpdatePropertiesPanel();
    }

    /// <summary>
    /// Runs through ControlsManipulationCompletedCommand. It passes the current selection to
    /// UpdateModelsForSelectedControls, notifies the host, and rebuilds the panel.
    /// </summary>
    private void UpdateSelectedControls()
    {
        UpdateModelsForSelectedControls(SelectedVisualControls);
        _host.NotifyOnVisualizationChanges(false);
        UpdatePropertiesPanel();
    }
}
