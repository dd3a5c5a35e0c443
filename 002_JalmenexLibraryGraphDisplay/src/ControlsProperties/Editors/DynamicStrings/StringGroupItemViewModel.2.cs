/*
 * A bindable row holding a display string and its uint binding value, reporting errors through
 * IDataErrorInfo. Setting the binding value runs the range validator and throws ArgumentException
 * without storing an out-of-range value. Error reports a duplicate-value message first and
 * otherwise the last range result.
 */
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public class StringGroupItemViewModel : INotifyPropertyChanged, IDataErrorInfo
{
    private VariableValueMustBeUniqueValidator _uniqueValueValidator;
    private string _stringValue;
    private uint _bindedVariableValue;
    private string _error;

    /// <summary>
    /// Leaves both validators null. The presenter assigns them before setting BindedVariableValue,
    /// and the setter and Error both depend on them.
    /// </summary>
    public StringGroupItemViewModel()
    {
    }

    public StringGroupItemViewModel(StringGroupItem dynamicString,
        VariableValueMustBeUniqueValidator uniqueValueValidator, IBindedVariableRangeValueValidator rangeValueValidator)
    {
        if (dynamicString == null)
        {
            throw new ArgumentNullException(nameof(dynamicString));
        }

        _stringValue = dynamicString.StringValue;
        _bindedVariableValue = dynamicString.BindedVariableValue;
        _uniqueValueValidator = uniqueValueValidator ?? throw new ArgumentNullException(nameof(uniqueValueValidator));
        RangeValueValidator = rangeValueValidator ?? throw new ArgumentNullException(nameof(rangeValueValidator));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Every column returns the same row-level error.
    /// </summary>
    public string this[string columnName] => Error;

    public string StringValue
    {
        get => _stringValue;
        set
        {
            _stringValue = value;
            RaisePropertyChanged(nameof(StringValue));
        }
    }

    public uint BindedVariableValue
    {
        get => _bindedVariableValue;
        set
        {
            // The result is stored even on failure, so after a rejected value Error keeps showing
            // the range message until a valid value is set. It is null until the setter first
            // runs.
            _error = RangeValueValidator.IsValid(value);
            if (_error != string.Empty)
                throw new ArgumentException(_error);

            _bindedVariableValue = value;
            RaisePropertyChanged(nameof(BindedVariableValue));
        }
    }

    internal VariableValueMustBeUniqueValidator UniqueValueValidator
    {
        get => _uniqueValueValidator;
        set => _uniqueValueValidator = value;
    }

    public IBindedVariableRangeValueValidator RangeValueValidator { get; set; }

    private void RaisePropertyChanged(string property)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }

    /// <summary>
    /// Uniqueness takes priority, so a duplicated value shows the not-unique message even if a
    /// range error is also stored.
    /// </summary>
    public string Error => UniqueValueValidator.IsValid(this) ? _error : Resources.NotUniqueVariableValueForDynamicStringError;
}
