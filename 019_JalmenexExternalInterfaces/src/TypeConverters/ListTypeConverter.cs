/*
 * Lets a property grid show a collection of parameters as if each one were a property of its own.
 * GetProperties wraps every IParameterInfoEx in a ParameterPropertyDescriptor, which reads and
 * writes the parameter's Value and takes its category and description from the parameter's group
 * name and descriptor text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    public class ListTypeConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var props = new List<PropertyDescriptor>();
            // Any other value, including null, yields an empty property list.
            if (value is ICollection<IParameterInfoEx> itemSource)
            {
                foreach (var item in itemSource)
                {
                    props.Add(new ParameterPropertyDescriptor(item));
                }
            }

            return new PropertyDescriptorCollection(props.ToArray(), false);
        }

        protected class ParameterPropertyDescriptor : SimplePropertyDescriptor, IParameterPropertyDescriptor
        {
            private readonly IParameterInfo _item;

            public IParameterInfo Parameter => _item;

            /// <summary>
            /// Both the component type and the property type are the parameter's runtime type; the
            /// property name is the parameter's Name.
            /// </summary>
            public ParameterPropertyDescriptor(IParameterInfo item)
                : base(item.GetType(), item.Name, item.GetType())
            {
                _item = item;
            }

            /// <summary>
            /// Category and description attributes are added only when the matching text is
            /// non-empty.
            /// </summary>
            protected override AttributeCollection CreateAttributeCollection()
            {
                var attrList = new List<Attribute>();
                if (!string.IsNullOrEmpty(_item.GroupName))
                {
                    attrList.Add(new CategoryAttribute(_item.GroupName));
                }

                if (!string.IsNullOrEmpty(_item.Descriptor))
                {
                    attrList.Add(new DescriptionAttribute(_item.Descriptor));
                }

                return new AttributeCollection(attrList.ToArray());
            }

            /// <summary>
            /// The component argument is ignored; the value always comes from the wrapped
            /// parameter.
            /// </summary>
            public override object GetValue(object component)
            {
                return _item.Value;
            }

            public override void SetValue(object component, object value)
            {
                // A pending error on the parameter is shown and cleared instead of storing the
                // value, so this edit is dropped and the next one is stored.
                if (!string.IsNullOrEmpty(_item.Error))
                {
                    MessageBoxEx.Show(_item.Error, Resources.String2, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
                    _item.Error = null;
                    return;
                }

                _item.Value = value;
            }
        }
    }
}
