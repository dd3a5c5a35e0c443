/*
 * Row view model for one string and its bound variable value, reporting errors to WPF through
 * IDataErrorInfo. The bound-value setter runs the range validator first and throws with its
 * message on failure, leaving the old value in place. The Error text gives the group-wide
 * uniqueness check priority over the stored range message.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public class StringGroupItemViewModel : INotifyPropertyChanged, IDataErrorInfo
{
    private VariableValueMustBeUniqueValidator _uniqueValueValidator = null!;
    private string _stringValue = null!;
    private string _error = null!;
    private uint _bindedVariableValue;

    /// <summary>
    /// Leaves both validators null, so Error and the bound-value setter fail until they are
    /// assigned through the properties below.
    /// </summary>
    public StringGroupItemViewModel()
    {
    }

    public StringGroupItemViewModel(StringGroupItem dynamicString, VariableValueMustBeUniqueValidator uniqueValueValidator, IBindedVariableRangeValueValidator rangeValueValidator)
    {
        if (dynamicString == null) throw new ArgumentNullException(nameof(dynamicString));

        _stringValue = dynamicString.StringValue;
        _bindedVariableValue = dynamicString.BindedVariableValue;
        _uniqueValueValidator = uniqueValueValidator ?? throw new ArgumentNullException(nameof(uniqueValueValidator));
        RangeValueValidator = rangeValueValidator ?? throw new ArgumentNullException(nameof(rangeValueValidator));
    }

    /// <summary>
    /// Every column reports the same Error text, so an invalid value marks the whole row.
    /// </summary>
    [UsedImplicitly]
    public string this[string columnName] => Error;

    [UsedImplicitly]
    public string StringValue
    {
        get => _stringValue;
        set
        {
            _stringValue = value;
            // Not validated here; the text is checked only when the group builds its result.
            RaisePropertyChanged(nameof(StringValue));
        }
    }
    public uint BindedVariableValue
    {
        get => _bindedVariableValue;
        set
        {
            // The message stays in _error even when the setter throws, so Error still reports it
            // after a rejected edit. An empty string means the value is in range.
            _error = RangeValueValidator.IsValid(value);

            if (_error != string.Empty)
            {
                // Throwing keeps the previous value and raises no change notification.
                throw new ArgumentException(_error);
            }

            _bindedVariableValue = value;

            RaisePropertyChanged(nameof(BindedVariableValue));
        }
    }

    internal VariableValueMustBeUniqueValidator UniqueValueValidator
    {
        get => _uniqueValueValidator;
        set => _uniqueValueValidator = value;
    }
    public IBindedVariableRangeValueValidator RangeValueValidator { get; set; } = null!;

    /// <summary>
    /// A duplicate bound value overrides any stored range message. Otherwise the message from the
    /// last bound-value assignment is returned.
    /// </summary>
    public string Error
    {
        get
        {
            if (UniqueValueValidator.IsValid(this))
            {
                return _error;
            }
            return Resources.NotUniqueVariableValueForDynamicStringError;
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void RaisePropertyChanged(string property)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }
}
