/*
 * Provides attributes whose display name, description and category text are looked up by resource
 * key in the project's Resources when each attribute is constructed. GetString returns null for an
 * unknown key, and that null is passed to the base attribute.
 */
using System.ComponentModel;
using System.Resources;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
  internal sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
  {
    /// <summary>
    /// Each attribute class keeps its own static resource lookup, created once per class.
    /// </summary>
    private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

    public LocalizableDisplayNameAttribute(string key)
      : base(rm.GetString(key))
    {

    }
  }

  internal sealed class LocalizableDescriptionAttribute : DescriptionAttribute
  {
    private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

    public LocalizableDescriptionAttribute(string key)
      : base(rm.GetString(key))
    {

    }
  }

  internal sealed class LocalizableCategoryAttribute : CategoryAttribute
  {
    private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

    public LocalizableCategoryAttribute(string key)
      : base(rm.GetString(key))
    {

    }
  }
}
