/*
 * Backs an editor for one parameter: its name, measuring unit, bound variable, visibility
 * variable, width in characters, decimal places, display format and a group of strings. Choosing
 * the bound variable drives almost everything else. Its type decides which of the width and
 * decimal fields can be edited, fills them with defaults, rebuilds the list of offered display
 * formats and can reset the display format. Setting the display format then rebuilds the string
 * group editor with default items. Width and decimal places are validated against each other
 * through one shared validator, and ValidationStateChanged fires whenever either validity flag
 * flips.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Input;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using Jalmenex.GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
    using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
    using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
    using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;
    using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;
    using Jalmenex.LibraryGraphDisplay.Models;
    using GraphicVariableType = Jalmenex.GraphicInterfaces.VariableType;


    internal sealed class ParameterViewModel : ObservableRecipient
    {
        private string _name;
        private string _measuringUnit;
        private string? _charactersCount;
        private string? _decimalPlaces;
        private bool _isCharactersCountValid;
        private bool _isDecimalPlacesValid;
        /// <summary>
        /// The Variable setter fills this in when the width field becomes editable and is empty; a
        /// field that cannot be edited is set to an empty string instead.
        /// </summary>
        private const string DefaultCharactersCount = "5";
        /// <summary>
        /// Decimal places follow the same rule, and they are editable only for a Single variable.
        /// </summary>
        private const string DefaultDecimalPlaces = "2";
        private bool _isDisplayFormatVisible;
        private bool _canEditDisplayFormat;
        private bool _canEditStringGroup;
        private IVariable? _variable;
        private IVariable? _visibilityVariable;
        private ParameterDisplayFormat _displayFormat;
        private readonly IVariableSelector _variableSelector;
        private readonly CharactersCountValidator _charactersCountValidator;
        /// <summary>
        /// These are the types offered when picking the bound variable. Word is not among them, yet
        /// the format and type-name logic still handles a Word variable passed in at construction.
        /// </summary>
        private readonly IEnumerable<VariableType> _allowedTypes;

        public ParameterViewModel(
            string name,
            string measuringUnit,
            string? charactersCount,
            string? decimalPlaces,
            IVariable? variable,
            IVariable? visibilityVariable,
            ParameterDisplayFormat displayFormat,
            IEnumerable<StringGroupItem> stringGroupItems,
            IVariableSelector variableSelector,
            CharactersCountValidator charactersCountValidator,
            IBindedVariableRangeValueValidator variableRangeValidator,
            IDialogMessageService dialogMessageService)
        {
            _name = name;
            _measuringUnit = measuringUnit;
            // The variable is stored before CharactersCount and DecimalPlaces are set below,
            // because their setters read Variable to decide whether to validate.
            _variable = variable;
            _visibilityVariable = visibilityVariable;
            _allowedTypes = new List<VariableType>
            {
                GraphicVariableType.Boolean,
                GraphicVariableType.Byte,
                GraphicVariableType.Single
            };

            _variableSelector = variableSelector;
            _charactersCountValidator = charactersCountValidator;
            // Both values go through their setters, so they are validated at once. A field the
            // variable does not allow is simply marked valid.
            CharactersCount = charactersCount;
            DecimalPlaces = decimalPlaces;
            AvailableFormats = new System.Collections.ObjectModel.ObservableCollection<ParameterDisplayFormat>();
            SelectVariableCommand = new RelayCommand(SelectVariable);
            SelectVisibilityVariableCommand = new RelayCommand(SelectVisibilityVariable);
            // Matches any run of characters other than the digits 0-9. For example, in "1a2" it
            // finds "a", so a caller can reject input that yields a match.
            NumericInputPattern = new Regex("[^0-9]+");
            // Passing false keeps the DisplayFormat setter from running: StringGroup is not built
            // yet, and the saved format assigned next must not be replaced by a default. The
            // offered formats and the visibility and editability flags are still set.
            UpdateAvailableDisplayFormats(updateDisplayFormat: false);
            _displayFormat = displayFormat;
            // The string group can be edited only in List format, the same rule the DisplayFormat
            // setter applies.
            _canEditStringGroup = _displayFormat == ParameterDisplayFormat.List;
            // Saved items are kept. An empty sequence is replaced by default items in
            // CreateStringGroupViewModel.
            // A parameter's strings are dynamic strings, so they take the dynamic strings' capacity
            // (DynamicStringGroupEditor's).
            StringGroup = new StringGroupEditorPresenter(CreateStringGroupViewModel(stringGroupItems.ToArray()),
                dialogMessageService, maxStrings: 128, rangeValueValidator: variableRangeValidator);
        }

        public string CharactersCountValidationMessage { get; set; } = string.Empty;
        public string DecimalPlacesValidationMessage { get; set; } = string.Empty;

        /// <summary>
        /// Raised instead of setting Variable when the selector returns more than one variable; the
        /// arguments carry all of them.
        /// </summary>
        public event EventHandler<MultipleVariablesSelectedEventArgs>? ArrayWasSelected;

        /// <summary>
        /// Raised by the two validity setters, and only when the flag actually changes.
        /// </summary>
        public event EventHandler? ValidationStateChanged;

        public Regex NumericInputPattern { get; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string MeasuringUnit
        {
            get => _measuringUnit;
            set
            {
                _measuringUnit = value;
                OnPropertyChanged(nameof(MeasuringUnit));
            }
        }

        public string? CharactersCount
        {
            get => _charactersCount;
            set
            {
                // The value is stored first because the validator reads both backing fields, so it
                // must see the new width.
                _charactersCount = value;
                // Width and decimal places are checked against each other. The width's own result
                // is always applied, but the decimal-places result only when it passes. A new
                // width can therefore clear a decimal-places error but never raise one.
                // DecimalPlaces applies the mirrored rule.
                if (CanChangeCharactersCount)
                {
                    var charactersCountResult = _charactersCountValidator.ValidateCharactersCount(_charactersCount, _decimalPlaces);
                    IsCharactersCountValid = charactersCountResult.IsSuccessful;
                    CharactersCountValidationMessage = charactersCountResult.Message;
                    var decimalPlacesResult = _charactersCountValidator.ValidateDecimalPlaces(_charactersCount, _decimalPlaces);
                    if (decimalPlacesResult.IsSuccessful)
                    {
                        IsDecimalPlacesValid = decimalPlacesResult.IsSuccessful;
                        DecimalPlacesValidationMessage = decimalPlacesResult.Message;
                        OnPropertyChanged(nameof(DecimalPlacesValidationMessage));
                    }
                }
                else
                {
                    // A Boolean or empty variable has no width, so the field counts as valid
                    // whatever it holds.
                    IsCharactersCountValid = true;
                }
                
                OnPropertyChanged(nameof(CharactersCount));
                OnPropertyChanged(nameof(CharactersCountValidationMessage));
            }
        }

        /// <summary>
        /// True for any non-empty variable except a Boolean one, for example Byte, Word or Single.
        /// </summary>
        public bool CanChangeCharactersCount => !Variable.IsEmpty && !(Variable.Type == GraphicVariableType.Boolean);

        /// <summary>
        /// Only a non-empty Single variable has decimal places.
        /// </summary>
        public bool CanChangeDecimalPlaces => Variable is {IsEmpty: false, Type: GraphicVariableType.Single};

        public bool IsCharactersCountValid
        {
            get => _isCharactersCountValid;
            set
            {
                // Skipping unchanged values keeps ValidationStateChanged from firing when a new
                // value leaves validity as it was.
                if (_isCharactersCountValid == value)
                {
                    return;
                }

                _isCharactersCountValid = value;
                OnPropertyChanged(nameof(IsCharactersCountValid));
                ValidationStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string? DecimalPlaces
        {
            get => _decimalPlaces;
            set
            {
                _decimalPlaces = value;
                // This mirrors the CharactersCount setter: the decimal result is always applied,
                // the width result only when it passes.
                if (CanChangeDecimalPlaces)
                {
                    var decimalPlacesResult = _charactersCountValidator.ValidateDecimalPlaces(_charactersCount, _decimalPlaces);
                    IsDecimalPlacesValid = decimalPlacesResult.IsSuccessful;
                    DecimalPlacesValidationMessage = decimalPlacesResult.Message;

                    var charactersCountResult = _charactersCountValidator.ValidateCharactersCount(_charactersCount, _decimalPlaces);
                    if (charactersCountResult.IsSuccessful)
                    {
                        IsCharactersCountValid = charactersCountResult.IsSuccessful;
                        CharactersCountValidationMessage = charactersCountResult.Message;
                        OnPropertyChanged(nameof(CharactersCountValidationMessage));
                    }
                }
                else
                {
                    IsDecimalPlacesValid = true;
                }
                
                OnPropertyChanged(nameof(DecimalPlaces));
                OnPropertyChanged(nameof(DecimalPlacesValidationMessage));
            }
        }

        public bool IsDecimalPlacesValid
        {
            get => _isDecimalPlacesValid;
            set
            {
                if (_isDecimalPlacesValid == value)
                {
                    return;
                }

                _isDecimalPlacesValid = value;
                OnPropertyChanged(nameof(IsDecimalPlacesValid));
                ValidationStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IVariable? Variable
        {
            get => _variable;
            set
            {
                // The field is assigned before the notifications and defaults below, so
                // CanChangeCharactersCount and CanChangeDecimalPlaces already reflect the new
                // type.
                _variable = value;
                OnPropertyChanged(nameof(Variable));
                OnPropertyChanged(nameof(VariableType));
                OnPropertyChanged(nameof(CanChangeDecimalPlaces));
                OnPropertyChanged(nameof(CanChangeCharactersCount));

                // For example, picking a Single variable with empty fields sets the width to "5"
                // and decimal places to "2". Picking a Byte keeps an existing width (or sets "5")
                // and clears decimal places. Picking a Boolean clears both. Each assignment goes
                // through the setters, so validation runs again.
                if (CanChangeCharactersCount)
                {
                    if (string.IsNullOrEmpty(CharactersCount))
                    {
                        CharactersCount = DefaultCharactersCount;
                    }
                }
                else
                {
                    CharactersCount = string.Empty;
                }

                if (CanChangeDecimalPlaces)
                {
                    if (string.IsNullOrEmpty(DecimalPlaces))
                    {
                        DecimalPlaces = DefaultDecimalPlaces;
                    }
                }
                else
                {
                    DecimalPlaces = string.Empty;
                }

                // This runs last and may reset DisplayFormat, which also rebuilds the string
                // group.
                UpdateAvailableDisplayFormats(true);
            }
        }

        /// <summary>
        /// A non-empty variable shows a localized type name, with Byte and Word both shown as the
        /// long type name. An empty variable shows its own Name. Any other type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string VariableType => !_variable.IsEmpty ? GetVariableTypeDescription(_variable.Type) : _variable.Name;

        public IVariable? VisibilityVariable
        {
            get => _visibilityVariable;
            set
            {
                _visibilityVariable = value;
                OnPropertyChanged(nameof(VisibilityVariable));
                OnPropertyChanged(nameof(VisibilityVariableName));
            }
        }

        public string VisibilityVariableName => VisibilityVariable.Name;

        private string GetVariableTypeDescription(VariableType variableType) =>
            variableType switch
            {
                GraphicVariableType.Boolean => Properties.Resources.BooleanTypeName,
                GraphicVariableType.Byte => Properties.Resources.LongTypeName,
                GraphicVariableType.Word => Properties.Resources.LongTypeName,
                GraphicVariableType.Single => Properties.Resources.FloatTypeName,
                _ => throw new ArgumentOutOfRangeException()
            };

        public ICommand SelectVariableCommand { get; }

        private void SelectVariable()
        {
            IVariable[] variables = _variableSelector.SelectVariables(_allowedTypes, Variable).ToArray();
            // When several variables are selected, they are handed to ArrayWasSelected listeners
            // and the bound variable stays unchanged.
            if (variables.Length > 1)
            {
                var args = new MultipleVariablesSelectedEventArgs(variables);
                ArrayWasSelected?.Invoke(this, args);
                return;
            }
            // A single result becomes the bound variable through the setter, so defaults,
            // validation and formats update.
            Variable = variables.First();
        }

        public ICommand SelectVisibilityVariableCommand { get; }

        private void SelectVisibilityVariable()
        {
            // Only Boolean variables can control visibility.
            VisibilityVariable = _variableSelector.SelectVariable(new[] {GraphicVariableType.Boolean}, _visibilityVariable);
        }

        public ParameterDisplayFormat DisplayFormat
        {
            get => _displayFormat;
            set
            {
                _displayFormat = value;
                OnPropertyChanged(nameof(DisplayFormat));
                // Setting any format, even the current one, builds a new string group view model
                // with no items. The group therefore starts from default items, and earlier edits
                // to it are replaced.
                CanEditStringGroup = _displayFormat == ParameterDisplayFormat.List;
                StringGroup.StringGroupEditorViewModel = CreateStringGroupViewModel();
                OnPropertyChanged(nameof(StringGroup));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ParameterDisplayFormat> AvailableFormats { get; }

        public bool IsDisplayFormatVisible
        {
            get => _isDisplayFormatVisible;
            set
            {
                _isDisplayFormatVisible = value;
                OnPropertyChanged(nameof(IsDisplayFormatVisible));
            }
        }

        public bool CanEditDisplayFormat
        {
            get => _canEditDisplayFormat;
            set
            {
                _canEditDisplayFormat = value;
                OnPropertyChanged(nameof(CanEditDisplayFormat));
            }
        }

        /// <summary>
        /// Rebuilds AvailableFormats from the variable type: nothing for an empty variable, Decimal
        /// only for Single, List and Tumbler for Boolean, and Decimal and List for Byte or Word.
        /// Each branch acts only when the collection differs from its list. Switching between
        /// variables of the same kind, for example Byte to Word, therefore keeps the collection,
        /// the chosen format and the flags. When a branch acts and updateDisplayFormat is true, the
        /// first offered format becomes DisplayFormat. A type that matches no branch leaves
        /// everything as it was.
        /// </summary>
        private void UpdateAvailableDisplayFormats(bool updateDisplayFormat = true)
        {
            // With no variable there is nothing to format, so the selector is hidden and locked.
            if (_variable.IsEmpty)
            {
                AvailableFormats.Clear();
                if (updateDisplayFormat)
                {
                    DisplayFormat = ParameterDisplayFormat.None;
                }

                IsDisplayFormatVisible = false;
                CanEditDisplayFormat = false;
                return;
            }

            if (_variable.Type == GraphicVariableType.Single)
            {
                if (AvailableFormats.Count != 1 || AvailableFormats[0] != ParameterDisplayFormat.Decimal)
                {
                    AvailableFormats.Clear();
                    AvailableFormats.Add(ParameterDisplayFormat.Decimal);
                    if (updateDisplayFormat)
                    {
                        DisplayFormat = AvailableFormats[0];
                    }

                    IsDisplayFormatVisible = true;
                    // Decimal is the only format offered for Single, so the selector is shown but
                    // locked.
                    CanEditDisplayFormat = false;
                    return;
                }
            }

            if (_variable.Type == GraphicVariableType.Boolean)
            {
                if (AvailableFormats.Count != 2 ||
                    AvailableFormats[0] != ParameterDisplayFormat.List ||
                    AvailableFormats[1] != ParameterDisplayFormat.Tumbler)
                {
                    AvailableFormats.Clear();
                    AvailableFormats.Add(ParameterDisplayFormat.List);
                    AvailableFormats.Add(ParameterDisplayFormat.Tumbler);
                    if (updateDisplayFormat)
                    {
                        DisplayFormat = AvailableFormats[0];
                    }

                    IsDisplayFormatVisible = true;
                    CanEditDisplayFormat = true;
                    return;
                }
            }

            if (_variable.Type is GraphicVariableType.Byte or GraphicVariableType.Word)
            {
                if (AvailableFormats.Count != 2 || 
                    AvailableFormats[0] != ParameterDisplayFormat.Decimal || 
                    AvailableFormats[1] != ParameterDisplayFormat.List)
                {
                    AvailableFormats.Clear();
                    AvailableFormats.Add(ParameterDisplayFormat.Decimal);
                    AvailableFormats.Add(ParameterDisplayFormat.List);
                    if (updateDisplayFormat)
                    {
                        DisplayFormat = AvailableFormats[0];
                    }

                    IsDisplayFormatVisible = true;
                    CanEditDisplayFormat = true;
                }
            }
        }

        public StringGroupEditorPresenter StringGroup { get; }

        public bool CanEditStringGroup
        {
            get => _canEditStringGroup;
            set
            {
                _canEditStringGroup = value;
                OnPropertyChanged(nameof(CanEditStringGroup));
            }
        }

        private StringGroupEditorViewModel CreateStringGroupViewModel(params StringGroupItem[] stringGroupItems)
        {
            // A Word variable gets a Byte-typed string group; any type outside the five listed
            // throws ArgumentOutOfRangeException.
            VariableType stringGroupVariableType = _variable.Type switch
            {
                GraphicVariableType.Boolean => GraphicVariableType.Boolean,
                GraphicVariableType.Byte => GraphicVariableType.Byte,
                GraphicVariableType.Word => GraphicVariableType.Byte,
                GraphicVariableType.String => GraphicVariableType.String,
                GraphicVariableType.Single => GraphicVariableType.Single,
                _ => throw new ArgumentOutOfRangeException()
            };

            // An empty array falls back to default items, as happens with the DisplayFormat
            // setter's call that passes no arguments.
            IEnumerable<StringGroupItem> items = stringGroupItems.Length == 0
                ? CreateDefaultStringGroupItems()
                : stringGroupItems;

            return new StringGroupEditorViewModel(
                items,
                stringGroupVariableType,
                new DynamicStringRangeValueValidator(),
                valueHeader: Properties.Resources.DynamicStringValueHeader,
                nameHeader: Properties.Resources.Text);
        }

        /// <summary>
        /// A Boolean variable gets two items, the default one and one built from an empty string
        /// and 1. Every other type gets the default item alone.
        /// </summary>
        private IEnumerable<StringGroupItem> CreateDefaultStringGroupItems() =>
            _variable.Type == GraphicVariableType.Boolean
                ? new[] {StringGroupItem.AsDefault(), new StringGroupItem(string.Empty, 1)}
                : Enumerable.Repeat(StringGroupItem.AsDefault(), 1);
    }
}
