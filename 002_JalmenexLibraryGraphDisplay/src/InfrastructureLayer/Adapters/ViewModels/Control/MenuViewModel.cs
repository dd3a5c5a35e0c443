/*
 * View model for a menu control on the editing surface. On construction it reads three model
 * properties: focus color, default-focus flag and menu elements. It gives an empty element
 * collection one default entry, or has a service validate an existing one, then copies the element
 * texts into an observable string list for display. Element changes are validated before they
 * apply and rebuild the list afterwards. Default-focus changes go out over the messenger, where
 * recipients may veto them. Border and focus color changes raise notifications for Padding and
 * SelectedItemColor. A double-click opens the element editor and writes its result back to the
 * elements property.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using PropertyValueEventArgs = Jalmenex.LibraryGraphDisplay.ControlsProperties.PropertyValueEventArgs;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Thickness = System.Windows.Thickness;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Control;

internal sealed class MenuViewModel : VisualTextControlViewModel
{
    #region private

    private readonly IMessenger _messenger;
    private readonly IVariableSelector _variableSelector;
    private readonly IVisualizationRoot _visualizationRoot;
    private readonly IDialogMessageService _dialogMessageService;
    private readonly ITransitionsRepository _transitionsRepository;
    private readonly IMenuElementsCollectionEditor _elementsCollectionEditor;
    private readonly BasePropertyElement _focusColorProperty;
    private readonly PropertyMenuElements _menuElementsProperty;
    private readonly BasePropertyElement _isDefaultFocusedProperty;
    private readonly GetValidMenuElementsCollectionService _getValidMenuElementsCollectionService;
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

    #endregion //private

    public MenuViewModel(
        VisualControlModel model,
        IReadOnlyThemeManager themeManager,
        ChangeAlphaChannelService changeAlphaChannelService,
        IMenuElementsCollectionEditor elementsCollectionEditor,
        IVariableSelector variableSelector,
        IVisualizationRoot visualizationRoot,
        ITransitionsRepository transitionsRepository,
        IDialogMessageService dialogMessageService,
        GetValidMenuElementsCollectionService getValidMenuElementsCollectionService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        IMessenger messenger,
        CalculatePaddingForControlService calculatePaddingForControlService)
        : base(model, themeManager, changeAlphaChannelService, calculateHeightForControlWithTextService)
    {
        _elementsCollectionEditor = elementsCollectionEditor;
        _variableSelector = variableSelector;
        _visualizationRoot = visualizationRoot;
        _transitionsRepository = transitionsRepository;
        _dialogMessageService = dialogMessageService;
        _calculatePaddingForControlService = calculatePaddingForControlService;
        _getValidMenuElementsCollectionService = getValidMenuElementsCollectionService;
        // The messenger is the only dependency checked for null here; the others are stored as
        // passed.
        _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

        // Properties are looked up by string key; the menu elements live under the key "Strings".
        _focusColorProperty = model.GetProperty("FocusColor");
        _isDefaultFocusedProperty = model.GetProperty("IsDefaultFocused");
        _menuElementsProperty = model.GetProperty<PropertyMenuElements>("Strings");

        #region set default elements

        // The null-forgiving operator assumes the elements property always carries a collection at
        // this point.
        var elementsCollection = _menuElementsProperty.ElementsCollection!;

        // An empty collection is replaced by a single element with the default name and default
        // transition and variable, so the control starts with at least one entry.
        if (!elementsCollection.Elements.Any())
        {
            var defaultMenuControlElement =
                new MenuControlElement(Properties.Resources.DefaultMenuElementName, default, default);
            // Value is assigned before the ValueChanging and ValueChanged handlers are attached
            // further down, so neither handler runs for this initial assignment.
            _menuElementsProperty.Value = new MenuElementsCollection(new[] { defaultMenuControlElement });
        }
        else
        {
            // On creation the service receives the control id together with the stored collection;
            // its result replaces the stored value.
            _menuElementsProperty.Value = _getValidMenuElementsCollectionService
                .GetValidCollectionOnControlCreation(elementsCollection, Model.Id);
        }

        #endregion //set default elements

        // The texts are read back from the property after the assignment above, so the list
        // reflects the defaulted or validated collection.
        MenuElements = new ObservableCollection<string>(_menuElementsProperty.ElementsCollection!.Elements
            .Select(item => item.Text));
        DoubleClickCommand = new RelayCommand(OpenMenuElementsEditor);

        #region subscribe on changes

        _menuElementsProperty.ValueChanging += OnElementsChanging;
        _menuElementsProperty.ValueChanged += OnElementsChanged;
        _focusColorProperty.ValueChanged += OnFocusColorValueChanged;
        _isDefaultFocusedProperty.ValueChanging += OnIsDefaultFocusedChanging;
        BorderThicknessProperty.ValueChanged += OnBorderThicknessValueChanged;
        // Any FocusBorderThicknessChangedMessage triggers a Padding refresh; the message contents
        // and sender are ignored.
        _messenger.Register<FocusBorderThicknessChangedMessage>(this, (_, _) =>
        {
            OnPropertyChanged(nameof(Padding));
        });

        #endregion //subscribe on changes
    }

    /// <summary>
    /// Padding is recomputed from BorderThickness on every read, so change notifications are all
    /// that is needed to refresh bindings.
    /// </summary>
    public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

    private void OnBorderThicknessValueChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(Padding));
    }

    /// <summary>
    /// CommunityToolkit's messenger delivers Send synchronously, so every recipient has had the
    /// chance to set Cancel before it is checked below. A set Cancel vetoes the new
    /// IsDefaultFocused value.
    /// </summary>
    private void OnIsDefaultFocusedChanging(object? sender, ValueChangingEventArgs e)
    {
        var defaultFocusChangedMessage = new DefaultFocusedChangingMessage(Model.Id, e.NewValue);
        _messenger.Send(defaultFocusChangedMessage);
        if (defaultFocusChangedMessage.Cancel)
        {
            e.Canceled = true;
        }
    }

    private void OnFocusColorValueChanged(object? sender, PropertyValueEventArgs e)
    {
        OnPropertyChanged(nameof(SelectedItemColor));
    }

    /// <summary>
    /// The service returns the incoming collection when no correction is needed; only then is the
    /// change allowed through unchanged.
    /// </summary>
    private void OnElementsChanging(object? sender, ValueChangingEventArgs e)
    {
        var elementsCollection = (MenuElementsCollection)e.NewValue;
        var fixedCollection = _getValidMenuElementsCollectionService.GetValidCollectionOnCollectionChange(elementsCollection);

        if (fixedCollection == elementsCollection)
        {
            return;
        }

        // Otherwise the requested change is cancelled and the corrected collection is written in
        // its place.
        e.Canceled = true;
        _menuElementsProperty.SetValue(fixedCollection, true, false);
    }

    /// <summary>
    /// The display list is cleared and refilled rather than replaced, because MenuElements has no
    /// setter and bindings hold the same instance.
    /// </summary>
    private void OnElementsChanged(object? sender, PropertyValueEventArgs e)
    {
        MenuElements.Clear();
        _menuElementsProperty.ElementsCollection.Elements.ForEach(item => MenuElements.Add(item.Text));

        OnPropertyChanged(nameof(MenuElements));

        // SelectedIndex is a plain auto-property that raises nothing, hence the explicit
        // notification after resetting the selection to the first row.
        SelectedIndex = 0;
        OnPropertyChanged(nameof(SelectedIndex));
        // Sent through the inherited Messenger property, not the injected _messenger.
        Messenger.Send(new MenuElementsCollectionChangedMessage());
    }

    #region command implementations

    /// <summary>
    /// The editor receives the model, the selection and dialog services, and the current
    /// collection. Its returned collection is stored through SetValue.
    /// </summary>
    private void OpenMenuElementsEditor()
    {
        var elementsCollection = _elementsCollectionEditor.EditMenuElements(
            Model,
            _variableSelector,
            _visualizationRoot,
            _transitionsRepository,
            _dialogMessageService,
            _menuElementsProperty.ElementsCollection);

        _menuElementsProperty.SetValue(elementsCollection, true, true);
    }

    #endregion //command implementations

    #region Public properties
        
    public ObservableCollection<string> MenuElements { get; }

    /// <summary>
    /// A fixed light gray (RGB 204, 204, 204), independent of the theme.
    /// </summary>
    public System.Windows.Media.Color ScrollViewerColor => System.Windows.Media.Color.FromRgb(204, 204, 204);

    /// <summary>
    /// FocusColor is stored as a numeric value; it is cast to long and converted to a WPF media
    /// color on each read.
    /// </summary>
    public System.Windows.Media.Color SelectedItemColor => ColorsConverter.ToMediaColor((long)_focusColorProperty.Value);

    /// <summary>
    /// Индекс выделенной строки
    /// </summary>
    public int SelectedIndex { get; set; }

    #endregion //Public properties

    /// <summary>
    /// Detaches the property event handlers attached in the constructor.
    /// </summary>
    protected override void OnDeactivated()
    {
        _menuElementsProperty.ValueChanged -= OnElementsChanged;
        _menuElementsProperty.ValueChanging -= OnElementsChanging;
        _focusColorProperty.ValueChanged -= OnFocusColorValueChanged;
        BorderThicknessProperty.ValueChanged -= OnBorderThicknessValueChanged;
        _isDefaultFocusedProperty.ValueChanging -= OnIsDefaultFocusedChanging;
    }
}
