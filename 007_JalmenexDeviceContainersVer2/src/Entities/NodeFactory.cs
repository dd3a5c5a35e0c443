/*
 * Builds a NODE item; the parameter name goes under a VALUE key that carries the address as four
 * lowercase hex digits, e.g. 300 gives VALUE<0x012c>.
 */
namespace Jalmenex.DeviceContainersVer2.Entities
{
  public sealed class NodeFactory
  {
    public static DescriptionItem Create(string parameterName, ushort address, string propertyName, string descriptorName)
    {
      return new DescriptionItem("NODE", null, null)
        .SetPropertyValue("PROPERTY", propertyName)
        .SetPropertyValue($"VALUE<0x{address:x4}>", parameterName)
        .SetPropertyValue("DESCRIPTOR", descriptorName);
    }
  }
}
