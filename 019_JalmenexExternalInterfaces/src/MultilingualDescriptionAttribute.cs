/*
 * A Description attribute for fields and enums whose text is looked up by key in the project's
 * Resources through a ResourceManager.
 */
using System;
using System.Resources;
using Jalmenex.ExternalInterfaces.Properties;
using System.ComponentModel;

namespace Jalmenex.ExternalInterfaces
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
    public sealed class MultilingualDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// The argument is a resource key, not display text. The lookup happens once, when the
        /// attribute is constructed.
        /// </summary>
        public MultilingualDescriptionAttribute(string description)
            : base(rm.GetString(description)) { }
        private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));
    }
}
