/*
 * Builds a NODE_KAT description item whose PROPERTY and DESCRIPTOR come from the arguments and
 * whose VALUE is the literal text NULL.
 */
namespace Jalmenex.DeviceContainersVer2.Entities
{
  public sealed class NodeCatalogFactory
  {
    public static DescriptionItem Create(string propertyName, string descriptorName)
    {
      return new DescriptionItem("NODE_KAT", null, null)
        .SetPropertyValue("PROPERTY", propertyName)
        .SetPropertyValue("VALUE", "NULL")
        .SetPropertyValue("DESCRIPTOR", descriptorName);
    }
  }
}
