/*
 * Looks up the display name by key in the assembly's Resources when the attribute is constructed,
 * using the current UI culture; an unknown key gives a null name.
 */
using System.ComponentModel;
using System.Resources;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces;
public sealed class MultilingualDisplayNameAttribute : DisplayNameAttribute
{
    private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

    public MultilingualDisplayNameAttribute(string key) : base(rm.GetString(key)) { }
}
