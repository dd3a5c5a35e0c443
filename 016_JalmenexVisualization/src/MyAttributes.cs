using System.ComponentModel;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// Category of a property in the grid, looked up by key in the designer's own resources.
    /// </summary>
    internal sealed class MyCategoryAttribute : CategoryAttribute
    {
        public MyCategoryAttribute(string categoryKey) : base(categoryKey)
        {
        }

        // A key missing from the resources yields null, and the key itself stays the category.
        protected override string GetLocalizedString(string key) => Resources.ResourceManager.GetString(key);
    }

    /// <summary>
    /// Display name of a property in the grid, read from the designer's own resources.
    /// </summary>
    internal sealed class MyDisplayNameAttribute : DisplayNameAttribute
    {
        public MyDisplayNameAttribute(string key) : base(Resources.ResourceManager.GetString(key))
        {
        }
    }

    /// <summary>
    /// Description of a property in the grid, read from the designer's own resources.
    /// </summary>
    internal sealed class MyDescriptionAttribute : DescriptionAttribute
    {
        public MyDescriptionAttribute(string key) : base(Resources.ResourceManager.GetString(key))
        {
        }
    }
}
