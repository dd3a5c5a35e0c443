/*
 * Backs a toggle-button control in the editor. It reads the control's settings from named model
 * properties and turns them into bindable values: colors, cell sizes, orientation, margins and the
 * list of button captions. Handlers on those properties keep dependent state in step. Switching to
 * CheckBox can renumber the string values, a new string group adjusts the active-button count, and
 * each type change shows or collapses that count property and sends a
 * PropertyVisibilityChangedMessage. A double-click opens a string group editor through a presenter
 * that is created once and then reused. Setting StringGroupInEdit back to false copies the edited
 * items into the Strings property.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class ToggleButtonsViewModel : VisualTextControlViewModel
{
    #region Constants and fields

    /// <summary>
    /// Used by Padding so that border thickness plus padding stays at 6: a border of 2 gives
    /// padding 4, and a border of 5 gives padding 1.
    /// </summary>
    private const int MaxBorderThickness = 5;
    /// <summary>
    /// When switching to CheckBox, any string whose bound value is above this limit triggers the
    /// renumbering prompt.
    /// </summary>
    private const int MaxValueForCheckBox = 31;
    /// <summary>
    /// Divisor for TextMargin, applied with integer division: a FontSize of 14 gives a margin of 4.
    /// </summary>
    private const int TextMarginCoefficient = 3;

    private readonly IDialogMessageService _dialogMessageService;
    private readonly IStringGroupEditor _stringGroupEditor;

    private readonly BasePropertyElement _toggleButtonsType;
    private readonly BasePropertyElement _toggleButtonColor;
    private readonly BasePropertyElement _toggleButtonFillColor;
    private readonly BasePropertyElement _toggleButtonThickness;
    private readonly BasePropertyElement _toggleButtonsOrientation;
    private readonly BasePropertyElement _activeToggleButtonsCount;
    private readonly BasePropertyElement _cellHeight;
    private readonly BasePropertyElement _cellWidth;
    private readonly BasePropertyElement _stringsProperty;

    /// <summary>
    /// Null until the first double-click; after that the same presenter gets a new view model on
    /// each double-click.
    /// </summary>
    private StringGroupEditorPresenter _editorPresenter;

    /// <summary>
    /// True from a double-click until the editor sets StringGroupInEdit back to false.
    /// </summary>
    private bool _stringGroupInEdit;

    #endregion

    public ToggleButtonsViewModel(VisualControlModel model,
        IReadOnlyThemeManager themeManager,
        ChangeAlphaChannelService changeAlphaChannelService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        IDialogMessageService dialogMessageService,
        IStringGroupEditor stringGroupEditor) :
        base(model, themeManager, changeAlphaChannelService, calculateHeightForControlWithTextService)
    {
        _dialogMessageService = dialogMessageService;
        _stringGroupEditor = stringGroupEditor;

        // getting properties
        _toggleButtonsType = GetProperty("ToggleButtonsType");
        _toggleButtonColor = GetProperty("ToggleButtonColor");
        _toggleButtonFillColor = GetProperty("ToggleButtonFillColor");
        _toggleButtonThickness = GetProperty("ToggleButtonThickness");
        _stringsProperty = GetProperty("Strings");
        _toggleButtonsOrientation = GetProperty("ControlOrientation");
        _activeToggleButtonsCount = GetProperty("ActiveToggleButtons");
        _cellHeight = GetProperty("CellHeight");
        _cellWidth = GetProperty("CellWidth");

        // toggle button size calculation depends on FontSize, 
        // so we set it once in the constructor,
        // and recalculate it in the corresponding property changed event handler
        ToggleButtonSize = calculateHeightForControlWithTextService.CalculateFontSizeInPixels(FontSize);

        // Runs before DetermineActiveToggleButtonsVisibility, so the initial type decides whether
        // the active-count property starts shown or collapsed.
        RegisterEventHandlers();

        DetermineActiveToggleButtonsVisibility();

        #region RelayCommands

        DoubleClickCommand = new RelayCommand(OnControlDoubleClick);

        #endregion
    }

    #region IStringGroupEditor

    public bool StringGroupInEdit
    {
        get => _stringGroupInEdit;

        set
        {
            // Assigning the current value does nothing and raises no notification.
            if (value == _stringGroupInEdit)
            {
                return;
            }

            _stringGroupInEdit = value;

            if (value == false)
            {
                // The edited items come from the presenter's current view model. If there is no
                // presenter, the flag is cleared, but nothing is written back and no notification
                // is raised.
                List<StringGroupItem> stringGroupItems = EditorPresenter?.StringGroupEditorViewModel.StringsWithUniqueVariable.ToList();

                if (stringGroupItems == null)
                {
                    return;
                }

                var stringGroup = new StringGroup
                {
                    StringGroupItems = stringGroupItems
                };

                // When the edited group equals the stored one, Value is left untouched and only
                // the flag change is announced.
                if (_stringsProperty.Value is IStringGroup currentStringGroup && currentStringGroup.Equals(stringGroup))
                {
                    OnPropertyChanged(nameof(StringGroupInEdit));
                    return;
                }

                // OnStringsPropertyChanging is subscribed to this property's ValueChanging event,
                // so it can adjust the active toggle button count here.
                _stringsProperty.Value = stringGroup;
            }

            OnPropertyChanged(nameof(StringGroupInEdit));
        }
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

    #endregion

    #region Properties

    public double ToggleButtonSize { get; set; }

    public string ToggleButtonsOrientation => _toggleButtonsOrientation.Value.ToString() ?? throw new InvalidOperationException();

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException for values outside 0 to 65535; the result is
    /// widened to double for layout.
    /// </summary>
    public double CellWidth => Convert.ToUInt16(_cellWidth.Value);

    public double CellHeight => Convert.ToUInt16(_cellHeight.Value);

    public ToggleButtonsType ToggleButtonsType => (ToggleButtonsType) _toggleButtonsType.Value;

    /// <summary>
    /// The color is stored as a long and turned into a media color by ColorsConverter; the fill
    /// color below is handled the same way.
    /// </summary>
    public Color ToggleButtonColor => ColorsConverter.ToMediaColor((long) _toggleButtonColor.Value);

    public Color ToggleButtonFillColor => ColorsConverter.ToMediaColor((long) _toggleButtonFillColor.Value);

    public int ToggleButtonThickness => Convert.ToInt32(_toggleButtonThickness.Value);

    public int TextMargin => FontSize / TextMarginCoefficient;

    /// <summary>
    /// Throws InvalidOperationException whenever the Strings value is not a StringGroup.
    /// </summary>
    public List<string> StringList =>
        _stringsProperty.Value is StringGroup stringGroup ?
            stringGroup.Strings.Select(item => item.StringValue).ToList() :
            throw new InvalidOperationException();

    #endregion

    /// <summary>
    /// Ignored while an edit is already open. Otherwise it builds an editor view model over the
    /// current items, with ULong values and a validator for the current button type, and then marks
    /// the group as being edited.
    /// </summary>
    private void OnControlDoubleClick()
    {
        if (StringGroupInEdit)
        {
            return;
        }

        var stringGroupEditorViewModel = new StringGroupEditorViewModel((_stringsProperty.Value as StringGroup ??
                                                                         throw new InvalidOperationException()).StringGroupItems,
                                                                        VariableType.ULong,
                                                                        new ToggleButtonStringRangeValueValidator(ToggleButtonsType),
                                                                        GetValueHeader(),
                                                                        Resources.Text);

        // CheckBox mode labels the value column with the bit number header; every other type uses
        // the dynamic string value header.
        string GetValueHeader()
        {
            return ToggleButtonsType != ToggleButtonsType.CheckBox ? Resources.DynamicStringValueHeader : Resources.BitNumberHeader;
        }

        if (EditorPresenter == null)
        {
            EditorPresenter = _stringGroupEditor.CreateStringGroupEditorPresenter(stringGroupEditorViewModel,
                new ToggleButtonStringRangeValueValidator(ToggleButtonsType),
                _dialogMessageService);
        }
        else
        {
            EditorPresenter.StringGroupEditorViewModel = stringGroupEditorViewModel;
        }

        // The setter only stores and announces true; the edited strings are written back when the
        // flag returns to false.
        StringGroupInEdit = true;
    }

    #region Property-changed event handlers

    /// <summary>
    /// Checks the strings before the type changes to CheckBox. If any bound value is above 31, the
    /// user chooses OK to renumber the values or Cancel to veto the change.
    /// </summary>
    private void OnToggleButtonsTypeChanging(object sender, ValueChangingEventArgs e)
    {
        // Returns unless the new value is the CheckBox type.
        if (e.NewValue is not DomainLayer.Enums.ToggleButtonsType || (ToggleButtonsType) e.NewValue != ToggleButtonsType.CheckBox)
        {
            return;
        }

        var stringGroup = _stringsProperty.Value as StringGroup ?? throw new InvalidOperationException();

        if (stringGroup.Strings.Any(item => item.BindedVariableValue > MaxValueForCheckBox))
        {
            MessageBoxResult result = _dialogMessageService.Show(Resources.ErrorCheckBoxValueNotSupported,
                Resources.JalmenexLogicTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning);

            if (result == MessageBoxResult.OK)
            {
                uint index = 0;

                // Renumbers the items in order, so values 5, 40 and 7 become 0, 1 and 2.
                stringGroup.StringGroupItems.ForEach(item => item.BindedVariableValue = index++);
            }
            else
            {
                // Setting Canceled keeps the previous button type.
                e.Canceled = true;
            }
        }
    }

    /// <summary>
    /// A RadioButton gets an active count of 1; any other type gets one per string, so 4 strings
    /// give 4.
    /// </summary>
    private void OnToggleButtonsTypeChanged(object sender, EventArgs e)
    {
        // change the visibility of Active Toggle Buttons property
        _activeToggleButtonsCount.Value = ToggleButtonsType == ToggleButtonsType.RadioButton ? 1 : StringList.Count;

        DetermineActiveToggleButtonsVisibility();
    }

    /// <summary>
    /// Only RadioButton and CheckBox are handled; any other type throws NotSupportedException.
    /// </summary>
    private void DetermineActiveToggleButtonsVisibility()
    {
        switch (ToggleButtonsType)
        {
            case ToggleButtonsType.RadioButton:
                Model.CollapseProperty(_activeToggleButtonsCount);
                break;
            case ToggleButtonsType.CheckBox:
                Model.ShowProperty(_activeToggleButtonsCount);
                break;
            default:
                throw new NotSupportedException();
        }

        // this is necessary to inform editor about visibility change of active toggle buttons count property
        Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
    }

    /// <summary>
    /// Handles only CheckBox mode. The count follows the new string count when every button was
    /// active or when the count exceeds the new size. For example, 3 of 3 active with 4 new strings
    /// gives 4, and 2 of 3 active with 1 new string gives 1. With 2 of 3 active and 4 new strings,
    /// the count stays 2.
    /// </summary>
    private void OnStringsPropertyChanging(object sender, ValueChangingEventArgs e)
    {
        if (ToggleButtonsType != ToggleButtonsType.CheckBox)
        {
            return;
        }

        var stringGroup = e.NewValue as StringGroup ?? throw new InvalidOperationException();

        var activeToggleButtonsCountValue = Convert.ToInt32(_activeToggleButtonsCount.Value);

        // the first condition is needed to correct the active toggle buttons value
        // (for cases when, say, 2 out of 3 active toggle buttons are unchecked)
        if (activeToggleButtonsCountValue == StringList.Count ||
            activeToggleButtonsCountValue > stringGroup.Strings.Count())
        {
            _activeToggleButtonsCount.Value = stringGroup.Strings.Count();
        }
    }

    private void OnToggleButtonsOrientationChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(ToggleButtonsOrientation));
    }

    /// <summary>
    /// Recomputes the box size from the new font size in pixels, as the constructor does.
    /// </summary>
    private void OnFontSizeValueChanged(object sender, EventArgs e)
    {
        ToggleButtonSize = CalculateHeightForControlWithTextService.CalculateFontSizeInPixels(FontSize);

        // We need to call this method manually, 
        // because ToggleButtonSize doesn't depend directly on FontSize, 
        // so its event handler will not invoke after update of FontSize.
        OnPropertyChanged(nameof(ToggleButtonSize));
    }

    private void OnBorderThicknessValueChanged(object sender, EventArgs e)
    {
        // We need to call this method to update toggle buttons boxes size.
        // Because padding depends on the border, we can use its event handler
        OnPropertyChanged(nameof(Padding));
    }

    #endregion

    /// <summary>
    /// Padding follows 1 + (5 - BorderThickness): a border of 1 gives a uniform padding of 5.
    /// </summary>
    public override Thickness Padding => new(1 + (MaxBorderThickness - BorderThickness));

    #region Event subscribers

    /// <summary>
    /// Wires the type, orientation, strings, font size and border thickness handlers.
    /// </summary>
    private void RegisterEventHandlers()
    {
        _toggleButtonsType.ValueChanged += OnToggleButtonsTypeChanged;
        _toggleButtonsType.ValueChanging += OnToggleButtonsTypeChanging;
        _toggleButtonsOrientation.ValueChanged += OnToggleButtonsOrientationChanged;
        _stringsProperty.ValueChanging += OnStringsPropertyChanging;
        _fontSize.ValueChanged += OnFontSizeValueChanged;

        BorderThicknessProperty.ValueChanged += OnBorderThicknessValueChanged;
    }

    #endregion

    /// <summary>
    /// Detaches the handlers listed below before the base class deactivates.
    /// </summary>
    protected override void OnDeactivated()
    {
        #region Unsubscribers

        // property-changed event handlers
        _toggleButtonsType.ValueChanged -= OnToggleButtonsTypeChanged;
        _toggleButtonsType.ValueChanging -= OnToggleButtonsTypeChanging;
        _toggleButtonsOrientation.ValueChanged -= OnToggleButtonsOrientationChanged;
        _stringsProperty.ValueChanging -= OnStringsPropertyChanging;

        // custom event handlers
        BorderThicknessProperty.ValueChanged -= OnBorderThicknessValueChanged;

        #endregion Unsubscribers

        base.OnDeactivated();
    }
}
