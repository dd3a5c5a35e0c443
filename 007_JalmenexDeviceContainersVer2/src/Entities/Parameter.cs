/*
 * Presents one device parameter to the input/output interface by combining three parts: a
 * ParameterType for data types, size and range, a PropertySection for write access and type name,
 * and a DescriptorSection that holds its texts. Unique id, display name and value are read from
 * the descriptor once at construction and cached. Setting DisplayName or Value writes the
 * descriptor first and then the cache. Minimum, maximum and default values are read live from the
 * descriptor on every call. Equality and hashing rely on the unique id alone.
 */
using System;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.DeviceContainersVer2.Entities
{
  public class Parameter : IContainerInputOutputParameterDescription
  {
    readonly int _uniqueId;
    string _displayName;
    string _value;
    readonly ParameterType _parameterType;
    readonly PropertySection _property;
    readonly DescriptorSection _parameterDescriptor;
    /// <summary>
    /// Line number in the strings table, parsed on first read and kept; it is -1 when the
    /// descriptor has none.
    /// </summary>
    readonly Lazy<int> _lazyStringNumber;

    /// <summary>
    /// Номер модбас регистра на котором находится начало блока описаний данного параметра.
    /// Используется при вычислении <see cref="GetModbusRegister"/>
    /// </summary>
    public int StartModbusRegister { get; set; }
    public bool CanNotWrite => !_property.CanWrite();
    public int StringNumber => _lazyStringNumber.Value;

    public int UniqueId => _uniqueId;

    public string DisplayName
    {
      get { return _displayName; }
      set
      {
        _parameterDescriptor.SetCurrentCultureDisplayName(value);
        _displayName = value;
      }
    }

    public string Value
    {
      get { return _value; }
      set
      {
        // The descriptor is written before the cached field, so the node and the property agree
        // after a successful set.
        SetDefaultValue(value);
        _value = value;
      }
    }

    /// <summary>
    /// Container the parameter is given from as a parameter of an input or output.
    /// </summary>
    public string ContainerName { get; set; }

    /// <summary>
    /// The display name without the description's string quotes, as the parameter page shows it.
    /// </summary>
    string IContainerInputOutputParameterDescription.Name => _displayName?.Trim('"');

    string IContainerInputOutputParameterDescription.MinValue => GetMinimumValue();
    string IContainerInputOutputParameterDescription.MaxValue => GetMaximumValue();
    string IContainerInputOutputParameterDescription.DefaultValue => GetDefaultValue();

    /// <summary>
    /// The descriptor property that holds the value.
    /// </summary>
    string IContainerInputOutputParameterDescription.PropertyName => DescriptorSection.ValuePropertyName;

    /// <summary>
    /// Display and stored types can differ, e.g. an ENUM displays as EnumValuePointer but is stored
    /// as uint.
    /// </summary>
    public DataType DisplayType => _parameterType.DisplayType;
    public DataType ValueType => _parameterType.ValueType;

    public Parameter(ParameterType parameterType, PropertySection property, DescriptorSection parameterDescriptor, int startModbusRegister = 0)
    {
      _parameterType = parameterType;
      _property = property;
      _parameterDescriptor = parameterDescriptor;
      StartModbusRegister = startModbusRegister;
      // Throws if the descriptor has no unique id, so a constructed Parameter always carries one.
      _uniqueId = parameterDescriptor.GetUniqueId();
      _displayName = parameterDescriptor.GetCurrentCultureDisplayName();
      // The starting value falls back from default to minimum, then to empty text for strings, or
      // else to the default of the value's CLR type, e.g. "0" for uint.
      _value = parameterDescriptor.GetDefaultValue()
               ?? parameterDescriptor.GetMinimumValue()
               ?? (parameterType.ValueType.Type == typeof(string)
                   ? string.Empty
                   : Activator.CreateInstance(parameterType.ValueType.Type).ToString());

      _lazyStringNumber = new Lazy<int>(() =>
        {
          var stringNumberText = parameterDescriptor.GetStringsLineNumber();
          if (stringNumberText == null)
          {
            return -1;
          }

          return stringNumberText.ParseWithHexRecognitionAsInt();
        }
      );
    }

    public string GetMinimumValue()
    {
      return _parameterDescriptor.GetMinimumValue();
    }

    public void SetMinimumValue(string value)
    {
      _parameterDescriptor.SetMinimumValue(value);
    }

    public string GetMaximumValue()
    {
      return _parameterDescriptor.GetMaximumValue();
    }

    public void SetMaximumValue(string value)
    {
      _parameterDescriptor.SetMaximumValue(value);
    }

    public string GetModbusRegister()
    {
      // The descriptor register is an offset from StartModbusRegister: start 100 with M0x03 "0x10"
      // gives "116"; a missing or negative offset gives null.
      var descriptorRegister = _parameterDescriptor.GetModbusRegister()?.ParseWithHexRecognitionAsInt() ?? -1;
      if (descriptorRegister >= 0)
      {
        return (StartModbusRegister + descriptorRegister).ToString();
      }

      return null;
    }

    public string GetDefaultValue()
    {
      return _parameterDescriptor.GetDefaultValue();
    }

    public object GetTypeMaxValue()
    {
      return _parameterType.MaxValue;
    }

    public object GetTypeMinValue()
    {
      return _parameterType.MinValue;
    }

    public bool DisplayMinMaxValues()
    {
      return _parameterType.DisplayMinMax;
    }

    public override string ToString()
    {
      return $"{nameof(DisplayName)}={_displayName}, {nameof(UniqueId)}={_uniqueId}";
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (obj is Parameter other)
      {
        return Equals(other);
      }

      return false;
    }

    protected bool Equals(Parameter other)
    {
      // Two parameters are equal when their unique ids match, whatever their names or values.
      return _uniqueId == other._uniqueId;
    }

    public override int GetHashCode()
    {
      return _uniqueId;
    }

    public static bool operator ==(Parameter left, Parameter right)
    {
      // Static object.Equals handles null on either side before calling the override, so two nulls
      // compare equal.
      return Equals(left, right);
    }

    public static bool operator !=(Parameter left, Parameter right)
    {
      return !Equals(left, right);
    }

    public void CopyAttributesTo(DescriptionItem descriptorNode)
    {
      _parameterDescriptor.CopyTo(descriptorNode);
    }

    public int GetTypeSize()
    {
      return _parameterType.TypeSize;
    }

    public string GetTypeName()
    {
      return _property.GetParameterType();
    }

    void SetDefaultValue(string value)
    {
      _parameterDescriptor.SetDefaultValue(value);
    }
  }
}
