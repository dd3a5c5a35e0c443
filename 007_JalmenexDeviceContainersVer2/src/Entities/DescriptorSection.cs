/*
 * Wraps one DESCRIPTOR description item and reads and writes its M-prefixed properties. Each
 * getter returns the raw text, or null when the property is absent. Setters write straight into
 * the wrapped node and return this, so calls chain. Numeric properties are parsed with hex
 * recognition, so "0x10" and "16" give the same number. The display name key is built from the
 * language code that the injected IGetCurrentLanguage returns. Two static helpers give access to
 * the value and the unique id on bare items that never went through the constructor's checks.
 */
using System;
using Jalmenex.DeviceContainersVer2.Properties;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2.Entities
{
  public sealed class DescriptorSection : DescriptorNode
  {
    /// <summary>
    /// Key of the default value property; Parameter reports it as the property name of its value,
    /// and Modifier.DefaultValueName uses the same text.
    /// </summary>
    public const string ValuePropertyName = "M0x06";
    readonly IGetCurrentLanguage _getCurrentLanguage;
    public DescriptionItem DescriptorNode { get; }
    /// <summary>
    /// The node's opening attributes serve as the descriptor's name; FindNodeIndexService matches a
    /// node's DESCRIPTOR property against this same text.
    /// </summary>
    public string Name => DescriptorNode.OpeningAttributes;

    public DescriptorSection(DescriptionItem descriptorNode, IGetCurrentLanguage getCurrentLanguage = null)
    {
      if (descriptorNode == null)
      {
        throw new ArgumentNullException("descriptorNode");
      }

      // The tag comparison is ordinal and case-sensitive; a descriptor with children is rejected
      // too, so only leaf nodes are wrapped.
      if (!string.Equals(descriptorNode.Tag, "DESCRIPTOR"))
      {
        throw new InvalidOperationException();
      }

      if (descriptorNode.Children.Count > 0)
      {
        throw new InvalidOperationException();
      }

      // Without an injected language source, display names follow the current thread culture
      // through the shared service.
      _getCurrentLanguage = getCurrentLanguage ?? CurrentLanguageService.Instance;
      DescriptorNode = descriptorNode;
    }

    public DescriptorSection SetUniqueId(int uniqueId)
    {
      DescriptorNode.SetPropertyValue("M0x0d", uniqueId.ToString());
      return this;
    }

    public override int GetUniqueId()
    {
      // A missing M0x0d raises InvalidOperationException with the node in the message, so a
      // Parameter built from such a descriptor fails in its constructor.
      return Convert.ToInt32((DescriptorNode.GetPropertyValue("M0x0d") ?? throw new InvalidOperationException(string.Format(Resources.UniqueIdNotDefined, DescriptorNode))).ParseWithHexRecognitionAsInt());
    }

    public string GetCurrentCultureDisplayName()
    {
      // The key is M plus the language code, e.g. M0x82 when the culture maps to that code; the
      // result is null if that language has no name.
      return DescriptorNode.GetPropertyValue(string.Concat("M", _getCurrentLanguage.GetCurrentLanguageValue()));
    }

    public DescriptorSection SetCurrentCultureDisplayName(string value)
    {
      DescriptorNode.SetPropertyValue(string.Concat("M", _getCurrentLanguage.GetCurrentLanguageValue()), value);
      return this;
    }

    public MappingTypeEnum GetMappingMode()
    {
      // An absent mapping property means None; otherwise the parsed number is cast to the enum as
      // it is.
      var value = DescriptorNode.GetPropertyValue("M0x09");
      if (value == null)
      {
        return MappingTypeEnum.None;
      }

      return (MappingTypeEnum)value.ParseWithHexRecognitionAsInt();
    }

    public DescriptorSection SetMappingMode(string value)
    {
      DescriptorNode.SetPropertyValue("M0x09", value);
      return this;
    }

    public void CopyTo(DescriptionItem descriptorNode)
    {
      // Replaces the target node's Value with this node's Value; the target's tag is left as it
      // was.
      descriptorNode.Value = DescriptorNode.Value;
    }

    public string GetDefaultValue()
    {
      return DescriptorNode.GetPropertyValue(ValuePropertyName);
    }

    public DescriptorSection SetDefaultValue(string value)
    {
      DescriptorNode.SetPropertyValue(ValuePropertyName, value);
      return this;
    }

    public string GetMinimumValue()
    {
      return DescriptorNode.GetPropertyValue("M0x07");
    }

    public DescriptorSection SetMinimumValue(string value)
    {
      DescriptorNode.SetPropertyValue("M0x07", value);
      return this;
    }

    public string GetMaximumValue()
    {
      return DescriptorNode.GetPropertyValue("M0x08");
    }

    public DescriptorSection SetMaximumValue(string value)
    {
      DescriptorNode.SetPropertyValue("M0x08", value);
      return this;
    }

    public string GetStringsLineNumber()
    {
      return DescriptorNode.GetPropertyValue("M0x0A");
    }

    public DescriptorSection SetStringsLineNumber(string value)
    {
      DescriptorNode.SetPropertyValue("M0x0A", value);
      return this;
    }

    public DescriptorSection SetModbusRegister(string register)
    {
      DescriptorNode.SetPropertyValue("M0x03", register);
      return this;
    }

    public string GetModbusRegister()
    {
      return DescriptorNode.GetPropertyValue("M0x03");
    }

    public override CustomAttributes GetCustomAttributes()
    {
      return CustomAttributes.FromString(DescriptorNode.GetPropertyValue("M0x00"));
    }

    public DescriptorSection SetCustomAttributes(CustomAttributes customAttributes)
    {
      DescriptorNode.SetPropertyValue("M0x00", string.Format("0x{0:X2}", customAttributes));
      return this;
    }

    public static DescriptionItem SetDefaultValue(DescriptionItem descriptionItem, string newValue)
    {
      descriptionItem.SetPropertyValue(ValuePropertyName, newValue);
      return descriptionItem;
    }

    public static int GetUniqueId(DescriptionItem descriptionItem)
    {
      return Convert.ToInt32((descriptionItem.GetPropertyValue("M0x0d") ?? throw new InvalidOperationException(string.Format(Resources.UniqueIdNotDefined, descriptionItem))).ParseWithHexRecognitionAsInt());
    }
  }
}
