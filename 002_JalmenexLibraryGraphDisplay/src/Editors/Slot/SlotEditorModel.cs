using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Editors.Slot;

/// <summary>
/// Screen model of a slot display: the display's slots and the controls standing in them; the
/// non-editable button slots start with their preset controls.
/// </summary>
public class SlotEditorModel : BaseScreenEditorModel, IUserGraphicScreen
{
    private readonly IVariablesReferencesManager _referencesManager;
    private readonly IReadOnlyTransitionRepository _transitionRepository;
    private readonly IVisualizationRoot _visualizationRoot;
    private List<IControl> _controls;

    public SlotEditorModel(IEnumerable<ISlot> slots, IHostProject host, IVariablesReferencesManager referencesManager,
        int width, int height, string title, IEnumerable<ControlModel> presetControls,
        IReadOnlyTransitionRepository transitionRepository, IVisualizationRoot visualizationRoot)
        : base(width, height)
    {
        // ToList copies the slots, so later changes to the caller's sequence do not show here.
        Slots = slots?.ToList() ?? throw new ArgumentNullException(nameof(slots));
        _referencesManager = referencesManager ?? throw new ArgumentNullException(nameof(referencesManager));
        _transitionRepository = transitionRepository ?? throw new ArgumentNullException(nameof(transitionRepository));
        _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        Title = title ?? throw new ArgumentNullException(nameof(title));
        // The preset controls are held without registering their bindings; registration happens
        // through the ControlElements setter or when the whole screen's InteractiveElements are
        // registered.
        _controls = presetControls.Cast<IControl>().ToList();
    }

    public IEnumerable<ISlot> Slots { get; }

    public Guid Id { get; } = Guid.NewGuid();

    public string FullName => _visualizationRoot.GetScreenNameById(Id);

    public string Title { get; set; }

    public IEnumerable<IElementProperty> Properties => [];

    public IEnumerable<IControl> ControlElements
    {
        get => _controls;
        set
        {
            // As on the graphic screen, old bindings go before the new ones are added; the new
            // list is a copy of value.
            _referencesManager.RemoveControlsBindingInfo(_controls);
            _controls = value.ToList();
            _referencesManager.AddControlsBindingInfo(_controls, Id);
        }
    }

    /// <summary>
    /// A slot display has no separate device buttons: its buttons stand in slots.
    /// </summary>
    public IEnumerable<IDeviceButton> DeviceButtons => [];

    /// <summary>
    /// There are no device buttons, so the interactive elements are the controls alone.
    /// </summary>
    public IEnumerable<IControl> InteractiveElements => _controls;

    public IEnumerable<ITransition> Transitions => _transitionRepository.GetTransitionsForScreen(Id);
}
