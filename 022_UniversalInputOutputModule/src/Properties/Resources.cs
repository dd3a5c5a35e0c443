namespace UniversalInputOutputModule.Properties
{
  /// <summary>
  /// Strings of the universal module (Resources.resx), looked up by key.
  /// </summary>
  internal class Resources
  {
    internal static readonly System.Resources.ResourceManager ResourceManager = new(typeof(Resources));

    /// <summary>
    /// Message for a parameter type name missing from the type library; {0} is the name.
    /// </summary>
    internal static string TypeNotFound => ResourceManager.GetString(nameof(TypeNotFound));
  }
}
