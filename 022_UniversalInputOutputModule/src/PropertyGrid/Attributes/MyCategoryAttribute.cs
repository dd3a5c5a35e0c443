/*
 * Supplies property-grid category names by looking up the category key in the project resources,
 * so the shown category follows the resource culture.
 */
using System.ComponentModel;
using System.Resources;
using Resources = UniversalInputOutputModule.Properties.Resources;

namespace UniversalInputOutputModule.PropertyGrid.Attributes
{
  internal class MyCategoryAttribute : CategoryAttribute
  {
    public MyCategoryAttribute(string categoryKey) : base(categoryKey) { }

    /// <summary>
    /// The base attribute passes its key here once to get the text it displays.
    /// </summary>
    protected override string GetLocalizedString(string key) { return Manager.GetString(key); }

    private static readonly ResourceManager Manager = new(typeof(Resources));
  }
}
