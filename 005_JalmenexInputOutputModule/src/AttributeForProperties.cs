/*
 * Attributes that describe properties for a property grid. The category, display-name and
 * description subclasses look up their text by resource key in the module's Resources. The three
 * range attributes only carry limits, which the converters in this module read back from the
 * PropertyDescriptor.
 */
using System;
using System.ComponentModel;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule
{
    internal sealed class MyCategoryAttribute : CategoryAttribute
    {
        public MyCategoryAttribute(string categoryKey) : base(categoryKey)
        {
        }

        protected override string GetLocalizedString(string key)
        {
            // CategoryAttribute calls this when its Category is first read, so the key is resolved
            // in the UI culture current at that moment.
            return _rm.GetString(key);
        }

        private static readonly System.Resources.ResourceManager _rm =
            new System.Resources.ResourceManager(typeof(Resources));
    }

    internal sealed class MyDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// The text is looked up once, when the attribute is built. ResourceManager.GetString
        /// returns null for an unknown key, and that null is passed to the base unchanged.
        /// </summary>
        public MyDisplayNameAttribute(string key) : base(rm.GetString(key))
        {
        }

        private static readonly System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Resources));
    }

    internal sealed class MyDescriptionAttribute : DescriptionAttribute
    {
        public MyDescriptionAttribute(string key) : base(rm.GetString(key))
        {
        }

        private static readonly System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Resources));
    }

    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class FloatRangeAttribute : Attribute
    {
        /// <summary>
        /// FloatValueConverter reads these as the limits passed to FloatValueValidator.
        /// </summary>
        public float MinValue {get; set;}

        public float MaxValue {get; set;}
    }

    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class DependedFloatRangeAttribute : Attribute
    {
        /// <summary>
        /// Names of properties on the edited object. DependedFloatValueConverter reads their
        /// current values as the limits, so the allowed range follows those properties.
        /// </summary>
        public string MinProperty { get; }

        public string MaxProperty { get; }

        public DependedFloatRangeAttribute(string minProperty, string maxProperty)
        {
            MinProperty = minProperty;
            MaxProperty = maxProperty;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class Int32RangeAttribute : Attribute
    {
        /// <summary>
        /// Int32ValueConverter reads these and hands them to IntValueValidator.
        /// </summary>
        public int MinValue {get; set;}

        public int MaxValue {get; set;}
    }
}
