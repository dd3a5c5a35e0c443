using System;
using Jalmenex.DeviceContainersVer2.Properties;

namespace Jalmenex.DeviceContainersVer2.Entities
{
  /// <summary>
  /// Wraps an AUTOPARAM node; without one it uses an empty node so every lookup returns null.
  /// </summary>
  internal sealed class AutoParamSection
  {
    readonly DescriptionItem _autoParamNode;

    public string Value => _autoParamNode.Value;

    internal AutoParamSection(DescriptionItem autoParamNode = null)
    {
      // A node with a different tag is rejected, although the exception type says null.
      if (autoParamNode != null && !string.Equals(autoParamNode.Tag, "AUTOPARAM", StringComparison.Ordinal))
      {
        throw new ArgumentNullException(nameof(autoParamNode));
      }

      _autoParamNode = autoParamNode ?? new DescriptionItem("AUTOPARAM", null, null);
    }

    public string GetStartModbusRegister()
    {
      return _autoParamNode.GetPropertyValue("START_MODBUS_REGISTER");
    }

    public string GetExpOffset()
    {
      return _autoParamNode.GetPropertyValue("EXP_OFFSET");
    }
  }

#if AUTOPARAMSETTINGS_ENTITIES_COPY // a second copy of ValueObjects.AutoParamSettings, which is built (README)
  /// <summary>
  /// Start register and exponent offset from an AUTOPARAM section; missing values mean 0.
  /// </summary>
  public sealed class AutoParamSettings
  {
    public int StartModbusRegister { get; }
    public int ExpOffset { get; }

    public AutoParamSettings(int startModbusRegister, int expOffset)
    {
      StartModbusRegister = startModbusRegister;
      ExpOffset = expOffset;
    }

    public static AutoParamSettings FromAutoParamDescriptionItem(DescriptionItem autoParam)
    {
      // This check comes before AutoParamSection so a wrong tag raises InvalidOperationException
      // here.
      if (autoParam != null && !string.Equals(autoParam.Tag, "AUTOPARAM", StringComparison.InvariantCulture))
      {
        throw new InvalidOperationException();
      }

      var autoParamSection = new AutoParamSection(autoParam);

      try
      {
        // Values may be decimal or hex; "0x10" gives 16.
        return new AutoParamSettings(
          autoParamSection.GetStartModbusRegister()?.ParseWithHexRecognitionAsInt() ?? 0,
          autoParamSection.GetExpOffset()?.ParseWithHexRecognitionAsInt() ?? 0
        );
      }
      catch (FormatException)
      {
        throw new InvalidOperationException(Resources.AutoParamSectionContainsError);
      }
    }

    public override bool Equals(object obj)
    {
      var other = obj as AutoParamSettings;
      return other != null && Equals(other);
    }

    bool Equals(AutoParamSettings other)
    {
      return StartModbusRegister == other.StartModbusRegister && ExpOffset == other.ExpOffset;
    }

    public override int GetHashCode()
    {
      // Hash agrees with Equals: both fields take part.
      return StartModbusRegister * 397 ^ ExpOffset;
    }

    public override string ToString()
    {
      return $"{nameof(AutoParamSettings)} [{nameof(StartModbusRegister)}={StartModbusRegister}, {nameof(ExpOffset)}={ExpOffset}]";
    }
  }
#endif
}
