/*
 * Drives the editor view of a dynamic-text control whose value is a group of strings tied to a
 * variable type. A double-click opens an in-place string-group editor built from the current
 * Strings value, and leaving edit mode writes the edited strings back if they differ.
 * Variable-type changes pass through ChangeVariableTypeService, which can veto them. Changes to
 * Strings, to the border thickness or to the focus border thickness become messages or
 * PropertyChanged notifications. OnDeactivated detaches the property handlers attached in the
 * constructor.
 */
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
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
using Jalmenex.LibraryGraphDisplay.Properties;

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
    private StringGroupEditorPresenter _editorPresenter;

    public DynamicTextViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
        ChangeAlphaChannelService changeAlphaChannelService,
        ChangeVariableTypeService changeVariableTypeService, IDialogMessageService dialogMessageService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        IStringGroupEditor stringGroupEditor, CalculatePaddingForControlService calculatePaddingForControlService) : base(model, themeManager,
        changeAlphaChannelService, calculateHeightForControlWithTextService)
    {
        _stringsProperty = GetProperty("Strings");
        _readOnlyProperty = GetProperty("ReadOnly");
        _variableTypeProperty = GetProperty(nameof(VariableType));
        _stringGroupEditor = stringGroupEditor;
        _dialogMessageService = dialogMessageService;
        _changeVariableTypeService = changeVariableTypeService;
        _calculatePaddingForControlService = calculatePaddingForControlService;
        DoubleClickCommand = new RelayCommand(OnControlDoubleClick);
        _stringsProperty.ValueChanged += OnStringsCollectionChanged;
        _variableTypeProperty.ValueChanging += OnVariableTypeChanging;
        BorderThicknessProperty.ValueChanged += OnBorderThicknessValueChanged;
        // Padding is re-read whenever a focus-border-thickness message arrives, not only when this
        // control's own border changes.
        Messenger.Register<FocusBorderThicknessChangedMessage>(this,
            (_, _) => { OnPropertyChanged(nameof(Padding)); });
    }

    public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

    private void OnStringsCollectionChanged(object sender, PropertyValueEventArgs e)
    {
        // A Strings change is broadcast twice: once as a visibility change scoped to this model's
        // Id, and once as a collection-changed message with no payload.
        Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
        Messenger.Send(new DynamicStringCollectionChangedMessage());
    }

    private void OnVariableTypeChanging(object sender, ValueChangingEventArgs e)
    {
        // Canceled is set exactly when the service returns false, which is how the pending
        // VariableType change is rejected.
        e.Canceled = !_changeVariableTypeService.ChangeProperty(Model, (VariableType)e.NewValue, true);
    }

    private void OnBorderThicknessValueChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(Padding));
    }

    private void OnControlDoubleClick()
    {
        // A second double-click while the editor is open does nothing, so an edit in progress is
        // not replaced.
        if (IsInEditMode)
        {
            return;
        }

        // If Strings holds no StringGroup, the editor starts with null items; a missing
        // VariableType value, by contrast, is treated as an error.
        var stringGroup = _stringsProperty?.Value as StringGroup;
        var variableTypeValue = _variableTypeProperty?.Value;
        if (variableTypeValue == null)
        {
            throw new InvalidOperationException();
        }

        var variableType = (VariableType)variableTypeValue;
        var validator = new DynamicStringRangeValueValidator();
        var viewModel = new StringGroupEditorViewModel(stringGroup?.StringGroupItems, variableType, validator,
            Resources.DynamicStringValueHeader, Resources.Text);
        // The presenter is created once and then reused; later double-clicks only swap in a fresh
        // view model. The presenter gets its own validator instance, separate from the one given
        // to the view model.
        if (EditorPresenter == null)
        {
            EditorPresenter = _stringGroupEditor.CreateStringGroupEditorPresenter(viewModel,
                new DynamicStringRangeValueValidator(), _dialogMessageService);
        }
        else
        {
            EditorPresenter.StringGroupEditorViewModel = viewModel;
        }

        IsInEditMode = true;
    }

    public StringGroupEditorPresenter EditorPresenter
    {
        get => _editorPresenter;
        private set
        {
            _editorPresenter = value;
            OnPropertyChanged(nameof(EditorPresenter));
        }
    }

    /// <summary>
    /// Falls back to the ControlDynamicTextTitle resource when the property or its value is null.
    /// </summary>
    public string Text => _stringsProperty?.Value?.ToString() ?? Resources.ControlDynamicTextTitle;

    public override bool IsInEditMode
    {
        get => base.IsInEditMode;
        set
        {
            // Repeated assignments of the same value return before any work, so the commit below
            // runs once per exit from edit mode.
            if (value == _isInEditMode)
            {
                return;
            }

            base.IsInEditMode = value;

            // Only the transition out of edit mode commits; entering edit mode just stores the
            // flag.
            if (value || _stringsProperty == null)
            {
                return;
            }

            // Null when no editor has been opened yet, in which case nothing is committed.
            var strings = EditorPresenter?.StringGroupEditorViewModel.StringsWithUniqueVariable;
            if (strings == null)
            {
                return;
            }

            var stringGroup = new StringGroup { StringGroupItems = strings };
            // An equal group is not written back, so closing the editor without changes leaves
            // Strings unassigned.
            if (_stringsProperty.Value is IStringGroup { } oldStringGroup && oldStringGroup.Equals(stringGroup))
            {
                return;
            }

            _stringsProperty.Value = stringGroup;
        }
    }

    public override HorizontalAlignment HorizontalAlignment => HorizontalAlignment.Left;

    public Thickness ArrowMargin => DefaultArrowMargin;

    private static Thickness DefaultArrowMargin => new(0, 0, 0, 0);

    public Thickness TextMargin => DefaultTextMargin;

    private static Thickness DefaultTextMargin => new(0, 0, 0, 0);

    public double ArrowScale => FontSize / DefaultFontSize;

    /// <summary>
    /// The arrow shows only while the control is editable; ReadOnly must hold a boxed bool for this
    /// cast.
    /// </summary>
    public bool IsArrowVisible => !(bool)_readOnlyProperty.Value;

    protected override void OnDeactivated()
    {
        _stringsProperty.ValueChanged -= OnStringsCollectionChanged;
        _variableTypeProperty.ValueChanging -= OnVariableTypeChanging;
        BorderThicknessProperty.ValueChanged -= OnBorderThicknessValueChanged;
        base.OnDeactivated();
    }
}
