/*
 * Holds one M0x-named descriptor property with its non-blank value, and compares modifiers by name
 * and value.
 */
using System;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
  public sealed class Modifier
  {
    public string Name { get; }
    public string Value { get; }
    public const string DefaultValueName = "M0x06";

    public Modifier(string name, string value)
    {
      // Null, empty or whitespace-only values are refused, and the name must start with M0x, e.g.
      // M0x06 passes but X06 is rejected.
      if (string.IsNullOrWhiteSpace(value))
      {
        throw new ArgumentNullException(nameof(value));
      }

      if (!name.StartsWith("M0x"))
      {
        throw new ArgumentOutOfRangeException(nameof(name));
      }

      Name = name;
      Value = value;
    }

    public bool IsDefaultValue()
    {
      // M0x06 is also the key of DescriptorSection.ValuePropertyName.
      return string.Equals(Name, DefaultValueName, StringComparison.InvariantCulture);
    }

    public override string ToString()
    {
      return $"{nameof(Modifier)} [{nameof(Name)}={Name}, {nameof(Value)}={Value}]";
    }

    public override bool Equals(object obj)
    {
      var other = obj as Modifier;
      return other != null && Equals(other);
    }

    bool Equals(Modifier other)
    {
      return string.Equals(Name, other.Name) && string.Equals(Value, other.Value);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ ((Value != null ? Value.GetHashCode() : 0) * 397);
      }
    }
  }
}
