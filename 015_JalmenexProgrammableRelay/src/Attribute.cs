using System;
using System.ComponentModel;
using System.Resources;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Specifies the localizable category for the property or event that
    /// the attribute is applied to.
    /// </summary>
    internal sealed class MyCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Specifies the category for the property or event that
        /// the attribute is applied to.
        /// </summary>
        /// <param name="categoryKey">A key for a resource string.</param>
        public MyCategoryAttribute(string categoryKey) : base(categoryKey)
        {
        }

        protected override string GetLocalizedString(string key)
        {
            // A new ResourceManager is created on every lookup. A missing key yields null.
            var rm = new ResourceManager(typeof(Properties.Resources));
            return rm.GetString(key);
        }
    }

    /// <summary>
    /// Specifies the localizable display name for a property, event, or
    /// public void method which takes no arguments.
    /// </summary>
    internal sealed class MyDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Specifies the localized display name read from the resources.
        /// </summary>
        /// <param name="key">A key for a resource string.</param>
        public MyDisplayNameAttribute(string key): base(rm.GetString(key))
        {
        }

        /// <summary>
        /// The resource manager.  This is shared across all localizable attributes.
        /// </summary>
        private static readonly ResourceManager rm = new ResourceManager(typeof(Properties.Resources));
    }

    /// <summary>
    /// Specifies the localizable diag that can be shown in a Properties browser
    /// when this member is selected, in addition to the display name.
    /// </summary>
    internal sealed class MyDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Specifies the localized description read from the resources.
        /// </summary>
        /// <param name="key">A key for a resource string.</param>
        public MyDescriptionAttribute(string key): base(rm.GetString(key))
        {
        }

        /// <summary>
        /// The resource manager.  This is shared across all localizable attributes.
        /// </summary>
        private static readonly ResourceManager rm = new ResourceManager(typeof(Properties.Resources));
    }

    /// <summary>
    /// Both sizes default to 0 until set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class BingoArrayAttribute : Attribute
    {
        public BingoArrayAttribute()
        {
        }

        public byte LengthSizeOf { get; set; }
        public byte OffsetSizeOf { get; set; }
    }

    /// <summary>
    /// Атрибут, задающий поле данных.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class BingoFieldAttribute : Attribute
    {
        private readonly BingoFieldType fieldType;

        public BingoFieldAttribute(BingoFieldType fieldType)
        {
            this.fieldType = fieldType;
        }

        /// <summary>
        /// Тип поля данных.
        /// </summary>
        public BingoFieldType FieldType
        {
            get { return fieldType; }
        }
    }

    /// <summary>
    /// Атрибут, задающий поле данных требующие выравнивание.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class BingoAlignFieldAttribute : Attribute
    {
        public BingoAlignFieldAttribute()
        {
        }
    }

    /// <summary>
    /// Атрибут, задающий поля данных нуждающиеся в вычислении их смещения и размера.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
    public sealed class BingoIgnoreFieldAttribute : Attribute
    {
        public BingoIgnoreFieldAttribute()
        {
        }
    }

    /// <summary>
    /// Данный атрибут указывает свойство класса на предмет того, что оно является вещественным.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class BrowsableFloatAttribute : Attribute
    {
        public BrowsableFloatAttribute()
        {
        }
    }

    /// <summary>
    /// Данный атрибут указывает свойство класса на предмет того, что оно является строковым.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class BrowsableStringAttribute : Attribute
    {
        public BrowsableStringAttribute()
        {
        }
    }
}
