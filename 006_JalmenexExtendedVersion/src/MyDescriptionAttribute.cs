/*
 * Description attribute whose text is looked up by key in the project resources when the attribute
 * is constructed.
 */
using System.ComponentModel;
using System.Resources;

namespace Jalmenex.ExtendedVersion
{
    public class MyDescriptionAttribute : DescriptionAttribute
    {
        static ResourceManager rm = new ResourceManager(typeof(Properties.Resources));
        public MyDescriptionAttribute(string key)
            : base(rm.GetString(key))
        {
        }
    }
}
