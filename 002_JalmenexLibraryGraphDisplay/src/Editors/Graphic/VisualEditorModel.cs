namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic;

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

/// <summary>
/// Screen model of a graphic display: its controls in z-order (the first at the bottom) and the
/// device's buttons from the editor configuration.
/// </summary>
public class VisualEditorModel : BaseScreenEditorModel, IUserGraphicScreen, IControlHost
{
    private readonly IHostProject _host;
    private readonly IVariablesReferencesManager _referencesManager;
    private readonly ISpecialViusalControlsBuilder _builder;
    private readonly IReadOnlyTransitionRepository _transitionRepository;
    private readonly IVisualizationRoot _visualizationRoot;
    private readonly ObservableRangeCollection<IControl> _controls = [];
    private readonly ObservableCollection<IDeviceButton> _deviceButtons = [];

    public VisualEditorModel(string title, IDisplayDescriptor descriptor, IHostProject host,
        IVariablesReferencesManager referencesManager, GraphicScreenEditorConfiguration graphicConfig,
        ISpecialViusalControlsBuilder builder, IReadOnlyTransitionRepository transitionRepository,
        IVisualizationRoot visualizationRoot, IMessenger messenger, IEnumerable<IControl>? screenElements = null)
        : base(descriptor.Width, descriptor.Height)
    {
        Title = title ?? throw new ArgumentNullException(nameof(title));
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _referencesManager = referencesManager ?? throw new ArgumentNullException(nameof(referencesManager));
        _builder = builder ?? throw new ArgumentNullException(nameof(builder));
        _transitionRepository = transitionRepository ?? throw new ArgumentNullException(nameof(transitionRepository));
        _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));

        // Id already holds its Guid from the field initializer, so the initial controls below are
        // registered under this screen's Id.
        AddButtons(graphicConfig.DeviceButtons);
        if (screenElements is not null)
        {
            // Going through the setter registers the loaded controls' bindings with the references
            // manager.
            ControlElements = screenElements;
        }
        // Subscribed only after the initial controls are in, so building the screen raises no
        // ControlsChanged.
        _controls.CollectionChanged += (sender, args) => ControlsChanged?.Invoke(this, args);
    }

    /// <summary>
    /// Raised for every change of the controls: Add, Remove, and Reset for a reorder or a clear.
    /// </summary>
    public event NotifyCollectionChangedEventHandler? ControlsChanged;

    public Guid Id { get; } = Guid.NewGuid();

    public string FullName => _visualizationRoot.GetScreenNameById(Id);

    public string Title { get; set; }

    public IEnumerable<IElementProperty> Properties =>
    [
        new PropertyConstantValue(nameof(Width), VariableType.UInt16) { Value = (ushort)Width },
        new PropertyConstantValue(nameof(Height), VariableType.UInt16) { Value = (ushort)Height },
    ];

    /// <summary>
    /// Setting replaces all controls with one Reset.
    /// </summary>
    public IEnumerable<IControl> ControlElements
    {
        get => _controls;
        set
        {
            // Snapshot first: value may be _controls itself, which ReplaceRange clears before it
            // reads the new items.
            var controls = value.ToArray();
            // Old bindings go before the new ones are added, so a control in both sets ends up
            // registered.
            _referencesManager.RemoveControlsBindingInfo(_controls.ToArray());
            _controls.ReplaceRange(controls);
            _referencesManager.AddControlsBindingInfo(controls, Id);
        }
    }

    public IEnumerable<IDeviceButton> DeviceButtons => _deviceButtons;

    /// <summary>
    /// Controls come first, then the device buttons; the bindings of both are registered when whole
    /// screens are.
    /// </summary>
    public IEnumerable<IControl> InteractiveElements => _controls.Concat(_deviceButtons);

    public IEnumerable<ITransition> Transitions => _transitionRepository.GetTransitionsForScreen(Id);

    public void AddControl(IControl control) => AddControls([control]);

    public void AddControls(IEnumerable<IControl> controls)
    {
        // One array, so exactly the controls that were added are the ones registered, even if the
        // sequence is lazy.
        var added = controls.ToArray();
        _controls.AddRange(added);
        _referencesManager.AddControlsBindingInfo(added, Id);
        _host.NotifyOnVisualizationChanges(true);
    }

    public void InsertControls(IEnumerable<ControlToIndex> controls)
    {
        // Ascending order makes each index a final position once the lower ones are in; an index
        // past the end appends. Example: indices 5 and 1 on 3 controls: 1 goes in (4 controls),
        // then 5 is clamped to 4.
        foreach (var control in controls.OrderBy(c => c.Index))
        {
            // Each Insert raises its own Add notification.
            _controls.Insert(Math.Min(control.Index, _controls.Count), control.Control);
            _referencesManager.AddControlsBindingInfo([control.Control], Id);
        }
        _host.NotifyOnVisualizationChanges(true);
    }

    public void DeleteControls(IEnumerable<IControl> controls)
    {
        var removed = controls.ToArray();
        // Bindings of all given controls are dropped, but only controls actually present appear in
        // the Remove notification.
        _referencesManager.RemoveControlsBindingInfo(removed);
        _controls.RemoveRange(removed, NotifyCollectionChangedAction.Remove);
        _host.NotifyOnVisualizationChanges(true);
    }

    /// <summary>
    /// Puts the same controls in a new z-order, raising one Reset.
    /// </summary>
    public void ReorderControls(IEnumerable<IControl> controls)
    {
        // The bindings are left as they are, so the given controls must be the same set that is
        // already held.
        _controls.ReplaceRange(controls.ToArray());
        _host.NotifyOnVisualizationChanges(true);
    }

    public VisualControlModel CreateDeviceButtonHelpLabel(string text, string? buttonTitle) =>
        _builder.CreateHelpLabel(text, buttonTitle);

    public void RemoveMissedButtons(IEnumerable<int> buttonIds)
    {
        // ToArray is needed because removing while the query still enumerates _deviceButtons
        // throws. PropertyChanged is raised even when nothing matched.
        foreach (var button in _deviceButtons.Where(b => buttonIds.Contains(b.IdOnDevice)).ToArray())
        {
            _deviceButtons.Remove(button);
        }
        OnPropertyChanged(nameof(DeviceButtons));
    }

    public void AddButtons(IEnumerable<DeviceButtonConfiguration> buttons)
    {
        foreach (var button in buttons)
        {
            // No check for a button Id that is already present; each configuration entry gets a
            // new model.
            _deviceButtons.Add(new DeviceButtonModel(button.Id, button.Text, button.ImagePath));
        }
        OnPropertyChanged(nameof(DeviceButtons));
    }
}
