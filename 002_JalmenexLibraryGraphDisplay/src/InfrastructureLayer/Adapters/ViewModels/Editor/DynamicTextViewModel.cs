/*
 * Drives a dynamic text control whose text comes from a group of strings selected by a variable
 * value. A double click outside edit mode opens a string group editor. Leaving edit mode writes
 * the edited strings back into the Strings property when they differ from what it holds. Changes
 * to the strings broadcast messages, and a variable type change goes through a service that can
 * veto it. Border thickness changes and focus border messages refresh Padding, and OnDeactivated
 * detaches the property handlers added in the constructor.
 */
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using System.Windows;
using Thickness = System.Windows.Thickness;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class DynamicTextViewModel : VisualTextControlViewModel
{
    private readonly IDialogMessageService _dialogMessageService;
    private readonly IStringGroupEditor _stringGroupEditor;
    private readonly BasePropertyElement _stringsProperty;
    private readonly BasePropertyElement _readOnlyProperty;
    private readonly BasePropertyElement _variableTypeProperty;
    private readonly ChangeVariableTypeService _changeVariableTypeService;
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
    private StringGroupEditorPresenter? _editorPresenter;

    public DynamicTextViewModel(
        VisualControlModel model,
        IReadOnlyThemeManager themeManager,
        ChangeAlphaChannelService changeAlphaChannelService,
        ChangeVariableTypeService changeVariableTypeService,
        IDialogMessageService dialogMessageService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        IStringGroupEditor stringGroupEditor,
        CalculatePaddingForControlService calculatePaddingForControlService
    ) : base(model,
        themeManager,
        changeAlphaChannelService,
        calculateHeightForControlWithTextService)
    {
        _stringsProperty = this.GetProperty("Strings");
        _readOnlyProperty = GetProperty("ReadOnly");
        _variableTypeProperty = GetProperty("VariableType");
        _stringGroupEditor = stringGroupEditor;
        _dialogMessageService = dialogMessageService;
        _changeVariableTypeService = changeVariableTypeService;
        this._calculatePaddingForControlService = calculatePaddingForControlService;
        this.DoubleClickCommand = new RelayCommand(this.OnControlDoubleClick);
        
        _stringsProperty.ValueChanged += OnStringsCollectionChanged;
        _variableTypeProperty.ValueChanging += OnVariableTypeChanging;
        this.BorderThicknessProperty.ValueChanged += OnBorderThicknessValueChanged;

        // Focus border changes arrive as a message rather than as a property event, so Padding is
        // refreshed here as well.
        this.Messenger.Register<FocusBorderThicknessChangedMessage>(
            this,
            (recipient, message) =>
            {
                this.OnPropertyChanged(nameof(this.Padding));
            });
    }

    public override Thickness Padding => this._calculatePaddingForControlService.CalculatePadding(this.BorderThickness);

    private void OnStringsCollectionChanged(object? sender, PropertyValueEventArgs e)
    {
        // Both messages are sent on every change of the strings value, so listeners can refresh
        // property visibility and the string lists.
        Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
        Messenger.Send(new DynamicStringCollectionChangedMessage());
    }

    private void OnVariableTypeChanging(object? sender, ValueChangingEventArgs e)
    {
        // Setting Canceled when the service reports failure keeps the old variable type.
        e.Canceled = !_changeVariableTypeService.ChangeProperty(
            Model,
            (VariableType)e.NewValue,
            true);
    }
    
    private void OnBorderThicknessValueChanged(object? sender, EventArgs e)
    {
        this.OnPropertyChanged(nameof(this.Padding));
    }

    private void OnControlDoubleClick()
    {
        if (IsInEditMode)
        {
            return;
        }

        // If Strings does not hold a StringGroup, the editor gets null items; a missing variable
        // type throws instead.
        var strings = _stringsProperty?.Value as StringGroup;
        var variableType = _variableTypeProperty?.Value ?? throw new InvalidOperationException();

        // A fresh editor view model is built on each double click, so editing starts from the
        // current Strings value.
        var viewModel = new StringGroupEditorViewModel(
            strings?.StringGroupItems,
            (VariableType)variableType,
            new DynamicStringRangeValueValidator(),
            Resources.DynamicStringValueHeader,
            Resources.Text);

        // The presenter is created once and reused; later opens only swap in the new view model.
        if (EditorPresenter == null)
        {
            EditorPresenter = _stringGroupEditor.CreateStringGroupEditorPresenter(
                viewModel,
                new DynamicStringRangeValueValidator(),
                _dialogMessageService);
        }
        else
        {
            EditorPresenter.StringGroupEditorViewModel = viewModel;
        }

        IsInEditMode = true;
    }

    public StringGroupEditorPresenter? EditorPresenter
    {
        get => _editorPresenter;
        private set
        {
            _editorPresenter = value;
            OnPropertyChanged(nameof(EditorPresenter));
        }
    }

    /// <summary>
    /// Falls back to a title resource when Strings has no value.
    /// </summary>
    public string Text => _stringsProperty?.Value?.ToString() 
                          ?? Resources.ControlDynamicTextTitle;

    public override bool IsInEditMode
    {
        get => base.IsInEditMode;
        set
        {
            // Setting the same state twice does nothing, including no write-back.
            if (value == _isInEditMode)
                return;

            base.IsInEditMode = value;

            // Leaving edit mode commits the editor's strings; with no presenter or no items it
            // stops without touching Strings.
            if (!value && _stringsProperty != null)
            {
                var items = EditorPresenter?.StringGroupEditorViewModel.StringsWithUniqueVariable;
                if(items is null)
                    return;
                var currentStringGroup = new StringGroup
                {
                    StringGroupItems = items
                };

                // An equal group is not written, which leaves the property and its listeners
                // untouched when nothing was edited.
                if (_stringsProperty.Value is IStringGroup oldStringGroup
                    && oldStringGroup.Equals(currentStringGroup))
                {
                    return;
                }
                
                _stringsProperty.Value = currentStringGroup;
            }
        }
    }

    public override HorizontalAlignment HorizontalAlignment => HorizontalAlignment.Left;
    
    public Thickness ArrowMargin => DefaultArrowMargin;

    private static Thickness DefaultArrowMargin => new(0, 0, 0, 0);

    public Thickness TextMargin => DefaultTextMargin;

    private static Thickness DefaultTextMargin => new(0, 0, 0, 0);

    /// <summary>
    /// Ratio of FontSize to DefaultFontSize; 24 against 12 gives 2.
    /// </summary>
    public double ArrowScale => this.FontSize / this.DefaultFontSize;

    /// <summary>
    /// Throws if ReadOnly does not hold a bool.
    /// </summary>
    public bool IsArrowVisible => !(bool) this._readOnlyProperty.Value;

    protected override void OnDeactivated()
    {
        // Mirrors the three subscriptions made in the constructor, before the base class
        // deactivates.
        _stringsProperty.ValueChanged -= OnStringsCollectionChanged;
        _variableTypeProperty.ValueChanging -= OnVariableTypeChanging;
        this.BorderThicknessProperty.ValueChanged -= OnBorderThicknessValueChanged;
        
        base.OnDeactivated();
    }
}
