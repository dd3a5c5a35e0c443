using System.ComponentModel;
using System.Resources;
using Resources = UniversalInputOutputModule.Properties.Resources;

namespace UniversalInputOutputModule.PropertyGrid.Attributes
{
  /// <summary>
  /// Display name read from the module's resources by key.
  /// </summary>
  internal class MyDisplayNameAttribute : DisplayNameAttribute
  {
    public MyDisplayNameAttribute(string key) : base(Resources.ResourceManager.GetString(key)) { }
  }

  /// <summary>
  /// Description read from the module's resources by key.
  /// </summary>
  internal class MyDescriptionAttribute : DescriptionAttribute
  {
    public MyDescriptionAttribute(string key) : base(Resources.ResourceManager.GetString(key)) { }
  }
}
