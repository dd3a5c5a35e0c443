/*
 * Creates screen editor models behind one abstract contract, in a free-form visual variant and a
 * slot-based variant. The visual factory passes its dependencies into each new VisualEditorModel.
 * It builds system screens as loading-image screens from an element factory found by type name,
 * and it swaps its display descriptor and editor configuration whenever an
 * UpdateDisplayConfigurationMessage arrives. The slot factory prepares a query of preset button
 * controls at construction and hands it, with the slot template and screen size, to each
 * SlotEditorModel it creates. It does not support system screens.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Linq;


namespace Jalmenex.LibraryGraphDisplay.Factories;

/// <summary>
/// User screens may be seeded with existing controls, while system screens take only a title and
/// the visualization root.
/// </summary>
public abstract class ScreenEditorModelFactory
{
    public abstract IUserGraphicScreen CreateUserScreenModel(
        string title,
        IVisualizationRoot visualizationRoot,
        IEnumerable<IControl>? screenElements = null);

    public abstract IGraphicScreen CreateSystemScreenModel(
        string title,
        IVisualizationRoot visualizationRoot);
}

public class VisualScreenEditorModelFactory : ScreenEditorModelFactory
{
    /// <summary>
    /// Each reference dependency is required and a null one throws ArgumentNullException. The
    /// registration at the end makes the factory receive configuration update messages.
    /// </summary>
    public VisualScreenEditorModelFactory(
        IDisplayDescriptor descriptor,
        IHostProject host,
        IVariablesReferencesManager referencesManager,
        GraphicScreenEditorConfiguration graphicConfig,
        ISpecialViusalControlsBuilder builder,
        IReadOnlyTransitionRepository transitionRepository,
        IEnumerable<VisualElementFactory> elementFactories,
        ILoadImageFromFileService loadImageFromFileService,
        IMessenger messenger)
    {
        _descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _referencesManager = referencesManager ?? throw new ArgumentNullException(nameof(referencesManager));
        _graphicConfig = graphicConfig ?? throw new ArgumentNullException(nameof(graphicConfig));
        _builder = builder ?? throw new ArgumentNullException(nameof(builder));
        _transitionRepository = transitionRepository ?? throw new ArgumentNullException(nameof(transitionRepository));
        _elementFactories = elementFactories ?? throw new ArgumentNullException(nameof(elementFactories));
        _loadImageFromFileService = loadImageFromFileService ?? throw new ArgumentNullException(nameof(loadImageFromFileService));
        _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

        _messenger.Register<UpdateDisplayConfigurationMessage>(this, HandleUpdateDisplayConfiguration);
    }

    private readonly IHostProject _host;
    private readonly IVariablesReferencesManager _referencesManager;
    private readonly ISpecialViusalControlsBuilder _builder;
    private readonly IReadOnlyTransitionRepository _transitionRepository;
    private readonly IEnumerable<VisualElementFactory> _elementFactories;
    private readonly ILoadImageFromFileService _loadImageFromFileService;
    private readonly IMessenger _messenger;
    /// <summary>
    /// These two fields are not readonly because HandleUpdateDisplayConfiguration replaces them
    /// after construction.
    /// </summary>
    private IDisplayDescriptor _descriptor;
    private GraphicScreenEditorConfiguration _graphicConfig;


    public override IUserGraphicScreen CreateUserScreenModel(string title, IVisualizationRoot visualizationRoot, IEnumerable<IControl>? screenElements = null)
    {
        // The descriptor and configuration are read at call time, so models created after an
        // update message get the new values. References already passed to earlier models are not
        // changed by this factory, and screenElements is forwarded as is, including null.
        var result = new VisualEditorModel(
            title,
            _descriptor,
            _host,
            _referencesManager,
            _graphicConfig,
            _builder,
            _transitionRepository,
            visualizationRoot,
            _messenger,
            screenElements);

        return result;
    }

    public override IGraphicScreen CreateSystemScreenModel(string title, IVisualizationRoot visualizationRoot)
    {
        // The loading screen needs an element factory registered under LoadingImageModel. If there
        // is none, or its element is not a VisualControlModel, creation throws
        // InvalidOperationException.
        var factory = _elementFactories.FirstOrDefault(item => item.TypeNameElement == "LoadingImageModel")
                      ?? throw new InvalidOperationException();

        var imageModel = factory.CreateElement(DisplayTypes.Graphic)
                                 as VisualControlModel
                         ?? throw new InvalidOperationException();

        return new LoadingImageScreenEditorModel(
            title,
            visualizationRoot,
            _descriptor,
            imageModel,
            _loadImageFromFileService);
    }

    /// <summary>
    /// Both values come from the same message, so the descriptor and the configuration are replaced
    /// together.
    /// </summary>
    private void HandleUpdateDisplayConfiguration(object recipient, UpdateDisplayConfigurationMessage message)
    {
        _descriptor = message.DisplayDescriptor;
        _graphicConfig = message.GraphicScreenEditorConfiguration;
    }
}

public class SlotScreenEditorModelFactory : ScreenEditorModelFactory
{
    public SlotScreenEditorModelFactory(
        IEnumerable<ISlot> slotsTemplate,
        IHostProject host,
        IVariablesReferencesManager referencesManager,
        int screenWidth,
        int screenHeight,
        IEnumerable<VisualElementFactory> visualElementFactories,
        IDisplayDescriptor descriptor,
        IReadOnlyTransitionRepository transitionRepository)
    {
        _slotsTemplate = slotsTemplate ?? throw new System.ArgumentNullException(nameof(slotsTemplate));
        _host = host ?? throw new System.ArgumentNullException(nameof(host));
        _referencesManager = referencesManager ?? throw new System.ArgumentNullException(nameof(referencesManager));
        _screenWidth = screenWidth;
        _screenHeight = screenHeight;
        _transitionRepository = transitionRepository ?? throw new System.ArgumentNullException(nameof(transitionRepository));

        // Preset controls are produced only when an element factory for ButtonModel is registered;
        // otherwise every slot screen starts with an empty preset list.
        var presetFactory = visualElementFactories.FirstOrDefault(f => f.TypeNameElement == _buttonType);

        if (presetFactory is not null)
        {
            // This is a deferred LINQ query, so it runs each time it is enumerated and every pass
            // creates fresh controls, one per slot that is not editable and accepts the Button
            // element type. With three such slots, each enumeration yields three new
            // SlotControlModel instances carrying those slots' ids.
            _presetControls = _slotsTemplate
                .Where(s => s.IsEditable is false && s.ElementTypeValidForSlot(_buttonSlotType))
                .Select(s => CreateTransitionControlModel(presetFactory, s.Id, descriptor));
        }
        else
        {
            _presetControls = [];
        }
    }

    /// <summary>
    /// ButtonModel selects the element factory, while Button is the element type a slot must
    /// accept.
    /// </summary>
    private const string _buttonType = "ButtonModel";
    private const string _buttonSlotType = "Button";

    private readonly IEnumerable<ISlot> _slotsTemplate;
    private readonly IHostProject _host;
    private readonly int _screenWidth;
    private readonly int _screenHeight;
    private readonly IEnumerable<ControlModel> _presetControls;
    private readonly IVariablesReferencesManager _referencesManager;
    private readonly IReadOnlyTransitionRepository _transitionRepository;


    public override IUserGraphicScreen CreateUserScreenModel(
        string title,
        IVisualizationRoot visualizationRoot,
        IEnumerable<IControl>? screenElements = null)
    {
        var result = new Editors.Slot.SlotEditorModel(
            _slotsTemplate,
            _host,
            _referencesManager,
            _screenWidth,
            _screenHeight,
            title,
            _presetControls,
            _transitionRepository,
            visualizationRoot);

        // Given elements replace the model's ControlElements. Each must be a ControlModel, or Cast
        // throws InvalidCastException when ToList runs.
        if (screenElements is not null)
        {
            result.ControlElements = screenElements
                                        .Cast<ControlModel>()
                                        .ToList();
        }

        return result;
    }

    /// <summary>
    /// Slot displays have no system screen, so callers get NotSupportedException.
    /// </summary>
    public override IGraphicScreen CreateSystemScreenModel(string title, IVisualizationRoot visualizationRoot)
        => throw new NotSupportedException();

    internal static Editors.Slot.SlotControlModel CreateTransitionControlModel(
        VisualElementFactory factory,
        int slotId,
        IDisplayDescriptor descriptor)
    {
        // The direct cast requires the factory to return a SlotControlModel for DisplayTypes.Slot;
        // any other type throws InvalidCastException.
        var slotElement = (Editors.Slot.SlotControlModel)factory.CreateElement(DisplayTypes.Slot);
        slotElement.SlotId = slotId;

        return slotElement;
    }
}
